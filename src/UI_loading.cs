/*
 * Shows a loading percentage and a random tip while another scene loads. Update waits for the
 * static on flag, picks the target scene and starts the Loading coroutine once. Loading loads that
 * scene without activating it, counts the label up one percent per frame toward the real progress,
 * fills it to 100, and only then lets the scene switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

//加载场景读条插件

public class UI_loading : MonoBehaviour
{
    public static bool on = false;
    public UILabel Text;
    public UILabel Tip;
    public string Name;
    int Dead_save;

    void Start()
    {
        Application.targetFrameRate = 60;
        // Unity ignores targetFrameRate while vSyncCount is nonzero, so turning vsync off lets the
        // 60 cap apply.
        QualitySettings.vSyncCount = 0;//垂直同步,关闭
        Resources.UnloadUnusedAssets();
        System.GC.Collect();//内存回收

        Text.text = "[ Loading...0% ]";

        if (Tip != null)
        {
            // The integer Range excludes its upper bound, giving 0 to 19: cases 0 to 10 each come
            // up 1 time in 20, and the default text comes up 9 times in 20.
            switch (Random.Range(0, 20))
            {
                case 0: Tip.text = "希望喜欢的玩家可以支持一下点点广告（请点到跳转），纯靠信念来坚持果然太天真了Orz...";
                    break;

                case 1: Tip.text = "破解版是更新不了的...";
                    break;

                case 2: Tip.text = "个人制作不像商业团队那样有保障的，比如遇上个感冒发烧、加班、烧主板(x2)什么鬼的直接就无力了";
                    break;

                case 3: Tip.text = "嘿嘿嘿...没啥好氪的";
                    break;

                case 4: Tip.text = "这是个肝不了的游戏...做完整起码好几年，现在就当体验去玩吧，有生之年系列";
                    break;

                case 5: Tip.text = "地图其实不大，这是需要探索的游戏，很快你会适应的";
                    break;

                case 6: Tip.text = "别吐槽什么难度太高了..（`v`|||）群里会有大神教你什么叫碾压";
                    break;

                case 7: Tip.text = "...主角是谁？是曾经一代人所憧憬的偶像吧";
                    break;

                case 8: Tip.text = "...攻略什么的，你们去写吧，剧透不好..";
                    break;

                case 9: Tip.text = "找不到战车的话，设置里可以查看战车所在地图";
                    break;

                case 10: Tip.text = "没使用的装备是不占重量的";
                    break;

                default: Tip.text = "这是由“无名的旅人”独力制作的游戏，是需要长期完善的，BUG会很多，并且有些BUG以本美工能力根本解决不了（比如iOS的卡顿闪退），希望理解..谢谢";
                    break;
            }


        }
    }

    void Update()
    {
        if (on)
        {
            Dead_save = PlayerPrefs.GetInt("Dead_save", 0);

            // Only a Name of playing consults Dead_save: 0 loads playing, 1 loads relift, and any
            // other value starts nothing, though on is still cleared.
            if (Name == "playing")
            {
                switch (Dead_save)
                {
                    case 0: StartCoroutine(Loading("playing"));
                        break;

                    case 1: StartCoroutine(Loading("relift"));
                        break;
                }

            }
            else
                StartCoroutine(Loading("playing"));

            on = false;
        }
    }

    IEnumerator Loading(string Name)
    {
        int displayProgress = 0;
        int toProgress = 0;

        //异步场景切换
        AsyncOperation op = SceneManager.LoadSceneAsync(Name);


        op.allowSceneActivation = false; //设置为false,表示该异步场景不立即加载，要不加载场景会迅速完成。

        // With activation held back, progress stops at 0.9, so this loop ends there rather than at
        // 1.
        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100f);

            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);

                yield return new WaitForEndOfFrame();
            }

            yield return null;
        }


        // The last ten or more percent is pure animation, so a full run takes at least 100 frames,
        // about 1.7 seconds at the 60 cap.
        toProgress = 100;

        //补全进度条
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);

            yield return new WaitForEndOfFrame();
        }

        op.allowSceneActivation = true;
    }

    private void SetLoadingPercentage(int m)
    {
        Text.text = "[ Loading..." + m.ToString("0") + "% ]";
    }

}
