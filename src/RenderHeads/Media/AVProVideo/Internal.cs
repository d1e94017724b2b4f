/*
 * Lists AVProVideo platforms, error codes and stereo layouts; Count equals the seven platforms
 * before it, and Unknown sits apart at 100.
 */
namespace RenderHeads.Media.AVProVideo
{
	/// <summary>
	/// Supported platforms.
	/// </summary>
	public enum Platform
	{
		Windows,
		MacOSX,
		iOS,
		tvOS,
		Android,
		WindowsPhone,
		WindowsUWP,
		Count,
		Unknown = 100,
	}

	public enum ErrorCode
	{
		None = 0,
		LoadFailed = 100,
	}

	public enum StereoPacking
	{
		None = 0,
		TopBottom = 1,
		LeftRight = 2,
	}
}
