using UnityEngine;

/// <summary>
/// The full-screen video panel.
/// </summary>
public class hideVideoPlayer : Singleton<hideVideoPlayer>
{
    public CanvasGroup canvasGroup;
}
