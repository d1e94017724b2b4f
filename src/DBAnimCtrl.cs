using DragonBones;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DBAnimCtrl : Singleton<DBAnimCtrl> {
    public UnityArmatureComponent uac;
    public bool IsInActive;

    void Start () {
        uac.gameObject.SetActive(false);

    }

    public void StartBuffer() {
        //竖屏扫描：设置98动画旋转为 90度
        if (SceneManager.GetActiveScene().name == "ARScan") {
            if (videoPlayer.Instance.InFullScan) {
                uac.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
            }
            else {
                uac.transform.localRotation = Quaternion.identity;
            }
        }

        IsInActive = true;
		// Plays "in" once, then after one second switches to looping "loading", which assumes "in"
		// lasts about one second.
		uac.animation.Play("in", 1);
        uac.gameObject.SetActive(true);
        Timer_FacEvent loading_Call = () =>
        {
            // Not once EndBuffer has begun "out".
            if (IsInActive)
			uac.animation.Play("loading", 0);
		};
        TimerMgr.Instance.WaitTime(1, loading_Call);
    }

    public void EndBuffer() {
        IsInActive = false;
        //播放 out 动画
		uac.animation.Play("out", 1);
        //1秒后关闭时钟
        Timer_FacEvent out_Call = () => {
            if (!IsInActive)
            uac.gameObject.SetActive(false);
        };
        // Deactivation waits one second so the "out" animation can finish, unless StartBuffer runs
        // again first.
        TimerMgr.Instance.WaitTime(1, out_Call);
    }
}
