/*
 * Plays background music on two looping AudioSources and sound effects on a third, non-looping
 * one. Clips are loaded by name from Resources on first use into one table shared by both kinds.
 * CurrentAudioSource marks the music source in use and SubAudioSource gives the other, so a
 * crossfade puts the new track on the free source while the old one fades out. Fades run as
 * coroutines whose enumerators are kept in fields so later calls can stop them, and each fade
 * clears its own field when it ends. OnGUI draws a debug panel that lists loaded clips and drives
 * playback.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// 音声管理クラス
/// </summary>
public class AudioManager : MonoBehaviour
{
    // シングルトン用
    private static AudioManager instance;


    // デバッグモード
    public bool DebugMode = false;

    // ミュートモード
    public bool MuteMode = false;




    // 現在のAudioSource
    [NonSerialized]
    public AudioSource CurrentAudioSource = null;

    // サブAudioSource
    public AudioSource SubAudioSource
    {
        // Returns the first music source that is not CurrentAudioSource; with no current source
        // that is the first of the two, and it is null only before Awake has built the list.
        get
        {
            if (AudioSources == null)
            {
                return null;
            }

            foreach (var aud in AudioSources)
            {
                if (aud != CurrentAudioSource)
                {
                    return aud;
                }
            }

            return null;
        }
    }

    // SE再生AudioSource
    [NonSerialized]
    public AudioSource SeAudioSource;

    // AudioSource変数
    private System.Collections.Generic.List<AudioSource> AudioSources;


    // Clips用のハッシュ
    private System.Collections.Generic.Dictionary<string, AudioClip> AudioClipDict;



    // 目標音量
    [Range(0f, 1f)]
    public float TargetVolume = 1f;

    // フェード時間
    [NonSerialized]
    public float TimeToFade = 1f;

    // クロスフェードの割合
    [Range(0f, 1f)]
    public float CrossFadeRatio = 1f;



    // FadeOutのコルーチン
    private IEnumerator fadeOutCoroutine;

    // FadeInのコルーチン
    private IEnumerator fadeInCoroutine;

    // FadeOut中のAudioSource
    private AudioSource fadeOutAudioSource;


    // インスタンス取得
    public static AudioManager Instance
    {
        get
        {
            // インスタンスがない場合オブジェクト作成
            if (instance == null)
            {
                // オブジェクト作成
                instance = new GameObject("AudioManager").AddComponent<AudioManager>();

                // オブジェクト非破棄
                DontDestroyOnLoad(instance.gameObject);


                // AddComponent has already run Awake here, so the returned instance has its
                // sources and clip table ready; Awake itself never assigns the static field, only
                // this getter does.
                if (instance == null)
                {
                    Debug.LogError(typeof(AudioManager) + "is nothing");
                }


            }

            return instance;
        }
    }


    public void Awake()
    {
        // AudioSource作成
        AudioSources = new System.Collections.Generic.List<AudioSource>();
        AudioSources.Add(this.gameObject.AddComponent<AudioSource>());
        AudioSources.Add(this.gameObject.AddComponent<AudioSource>());

        // Music sources start silent and looping; PlayBgm or a fade sets the volume when a track
        // starts.
        foreach (var audio in AudioSources)
        {
            audio.playOnAwake = false;
            audio.volume = 0f;
            audio.loop = true;
        }

        // AudioSource作成
        SeAudioSource = this.gameObject.AddComponent<AudioSource>();
        // Effects use PlayOneShot on this source, so overlapping effects do not cut each other and
        // the per-call volume scales this full volume.
        SeAudioSource.playOnAwake = false;
        SeAudioSource.volume = 1f;
        SeAudioSource.loop = false;

        // Clips読み込み
        AudioClipDict = new System.Collections.Generic.Dictionary<string, AudioClip>();

        // AudioListenerがない場合
        if (
            GameObject.FindObjectsOfType(typeof(AudioListener)).All(
                o => !((AudioListener)o).enabled))
        {
            // All is true on an empty set, so a listener is added when no enabled AudioListener is
            // found, including when none exists.
            this.gameObject.AddComponent<AudioListener>();
        }
    }

    public void OnGUI()
    {
        if (this.DebugMode == true)
        {
            // The table holds every clip loaded so far, music and effects alike, so effect names
            // also get Play buttons here.
            if (AudioClipDict.Count == 0)
            {
                GUI.Box(new Rect(10, 10, 200, 50), "BGM Manager(Debug Mode)");
                GUI.Label(new Rect(10, 35, 80, 20), "Audio clips not found.");
                return;
            }

            // The box grows 25 pixels per clip: four clips give a height of 150 + 100 = 250.
            GUI.Box(new Rect(10, 10, 200, 150 + AudioClipDict.Count * 25), "BGM Manager(Debug Mode)");

            int count = 0;

            // 値表示
            GUI.Label(new Rect(20, 30 + (count++) * 20, 180, 20), "Target Volume : " + TargetVolume.ToString("0.00"));
            GUI.Label(new Rect(20, 30 + (count++) * 20, 180, 20), "Time to Fade : " + TimeToFade.ToString("0.00"));
            GUI.Label(new Rect(20, 30 + (count++) * 20, 180, 20), "Crossfade Ratio : " + CrossFadeRatio.ToString("0.00"));

            // The three value labels sit at y 30, 50 and 70; the counter restarts so clip rows
            // begin at y 100.
            count = 0;
            foreach (var x in AudioClipDict.Keys)
            {
                var isPlaying = CurrentAudioSource != null && CurrentAudioSource.clip == AudioClipDict[x];
                if (GUI.Button(new Rect(20, 100 + count * 25, 40, 20), "Play"))
                {
                    this.PlayBgm(x);
                }

                string txt = string.Format("[{0}] {1}", isPlaying ? "X" : "_", x);
                GUI.Label(new Rect(70, 100 + count * 25, 1000, 20), txt);
                count += 1;
            }

            // The counter carries on from the clip rows, so both stop buttons stack under the last
            // clip.
            if (GUI.Button(new Rect(20, 100 + (count++) * 25, 180, 20), "Stop"))
            {
                this.StopBgm();
            }

            if (GUI.Button(new Rect(20, 100 + (count++) * 25, 180, 20), "Stop Immediately"))
            {
                this.StopBgmImmediately();
            }
        }

    }


    /// <summary>
    /// 指定したBGMを再生
    /// </summary>
    public void PlayBgm(string bgmName)
    {
        // Muted calls return before any clip is loaded, so nothing reaches the table while muted.
        if (this.MuteMode == true)
        {
            return;
        }

        // 存在チェック
        if (!this.isExistBgm(bgmName))
        {
            Debug.LogError(string.Format("BGM名[{0}]が見つかりません。", bgmName));
            return;
        }

        // 現在のAudioSourceが指定BGMを再生している場合
        if (CurrentAudioSource != null && CurrentAudioSource.clip == AudioClipDict[bgmName] && !(this.fadeOutCoroutine != null && this.fadeOutAudioSource == CurrentAudioSource))
        {
            // The same track on the current source is left alone unless that source is fading out;
            // then it is cut and restarted at TargetVolume.
            return;
        }



        // コルーチンの停止
        this.stopFadeOut();
        // Both coroutines are stopped before StopBgmImmediately, which only nulls the fields and
        // would leave a running fade still changing volume.
        this.stopFadeIn();

        // 停止
        this.StopBgmImmediately();


        // 再生中に設定
        this.CurrentAudioSource = this.SubAudioSource;

        // Clip設定
        CurrentAudioSource.clip = AudioClipDict[bgmName];
        // With CurrentAudioSource cleared just above, SubAudioSource returns the first source, so
        // this instant play always uses it and starts at full target volume with no fade.
        CurrentAudioSource.volume = TargetVolume;
        CurrentAudioSource.Play();
    }


    /// <summary>
    /// 指定したBGMをクロスフェードで再生
    /// </summary>
    public void PlayBgmCrossFade(string bgmName)
    {
        if (this.MuteMode == true)
        {
            return;
        }

        // 存在チェック
        if (!this.isExistBgm(bgmName))
        {
            Debug.LogError(string.Format("BGM名[{0}]が見つかりません。", bgmName));
            return;
        }


        // 現在のAudioSourceが指定BGMを再生している場合
        if (CurrentAudioSource != null && CurrentAudioSource.clip == AudioClipDict[bgmName] && !(this.fadeOutCoroutine != null && this.fadeOutAudioSource == CurrentAudioSource))
        {
            return;
        }

        // コルーチンの停止
        stopFadeOut();
        // Unlike PlayBgm the old track is not cut: StopBgm fades it out on CurrentAudioSource,
        // which is then switched to the other source for the new clip.
        stopFadeIn();

        // 停止
        StopBgm();

        // 設定
        float delay = TimeToFade * (1f - CrossFadeRatio);


        // 再生中に設定
        this.CurrentAudioSource = this.SubAudioSource;

        // Clip設定
        CurrentAudioSource.clip = AudioClipDict[bgmName];


        // フェードイン
        this.fadeInCoroutine = this.fadeIn(CurrentAudioSource, TimeToFade, 0f, TargetVolume, delay);
        // Delay is TimeToFade × (1 − CrossFadeRatio): with TimeToFade 1 and ratio 0.25 the new
        // track starts after 0.75 s and overlaps the last 0.25 s of the fade-out; ratio 1 overlaps
        // fully, ratio 0 starts as the old one goes silent. The fade starts from silence.
        StartCoroutine(this.fadeInCoroutine);
    }


    /// <summary>
    /// BGM停止(フェードアウト)
    /// </summary>
    public void StopBgm()
    {
        // Without a current source this does nothing; the fade starts from the source's present
        // volume, not from TargetVolume.
        if (this.CurrentAudioSource != null)
        {
            // フェードアウト
            this.fadeOutCoroutine = this.fadeOut(CurrentAudioSource, TimeToFade, CurrentAudioSource.volume, 0f);
            this.fadeOutAudioSource = CurrentAudioSource;
            // CurrentAudioSource stays set during the fade, so pause and resume still apply to the
            // fading source; the same-track check lets its track be asked for again.
            StartCoroutine(this.fadeOutCoroutine);
        }
    }


    /// <summary>
    /// BGM即停止
    /// </summary>
    public void StopBgmImmediately()
    {
        // Only the fields are cleared here, without StopCoroutine; the play methods stop both
        // coroutines before calling this.
        this.fadeInCoroutine = null;
        this.fadeOutCoroutine = null;
        // Stops both music sources but leaves their clips and volumes; the effects source keeps
        // playing.
        foreach (var x in AudioSources)
        {
            x.Stop();
        }
        this.CurrentAudioSource = null;
    }


    /// <summary>
    /// フェードイン
    /// </summary>
    private IEnumerator fadeIn(AudioSource bgm, float timeToFade, float fromVolume, float toVolume, float delay)
    {
        // The source is not started until the delay ends, so during a crossfade the new track
        // stays silent while only the old one fades.
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        // Time.time follows the time scale, so with Time.timeScale at 0 both the delay and the
        // fade stand still.
        float startTime = Time.time;
        bgm.Play();
        while (true)
        {
            float spentTime = (Time.time - startTime);

            // The target volume is set exactly on the first frame after the full duration, and
            // clearing the field marks the fade as done for stopFadeIn.
            if (spentTime > timeToFade)
            {
                bgm.volume = toVolume;
                this.fadeInCoroutine = null;
                break;
            }
            else
            {
                // Linear ramp: fading 0 to 0.8 over 1 second gives 0.4 at 0.5 seconds.
                float rate = spentTime / timeToFade;
                float vol = Mathf.Lerp(fromVolume, toVolume, rate);
                bgm.volume = vol;
            }

            // Waits one frame before the next volume step.
            yield return null;
        }
    }

    /// <summary>
    /// フェードアウト
    /// </summary>
    private IEnumerator fadeOut(AudioSource bgm, float timeToFade, float fromVolume, float toVolume)
    {
        float startTime = Time.time;
        while (true)
        {
            float spentTime = (Time.time - startTime);

            if (spentTime > timeToFade)
            {
                bgm.volume = toVolume;
                // Stopping the source and clearing its clip means the same-track check in the play
                // methods no longer matches it.
                bgm.Stop();
                bgm.clip = null;
                this.fadeOutCoroutine = null;
                break;
            }
            else
            {
                float rate = spentTime / timeToFade;
                float vol = Mathf.Lerp(fromVolume, toVolume, rate);
                bgm.volume = vol;
            }

            yield return null;
        }
    }


    /// <summary>
    /// FadeInコルーチン停止チェック
    /// </summary>
    private void stopFadeIn()
    {
        // StopCoroutine leaves the volume where the fade had it; the field is nulled in either
        // case.
        if (this.fadeInCoroutine != null)
        {
            StopCoroutine(this.fadeInCoroutine);
        }
        this.fadeInCoroutine = null;
    }


    /// <summary>
    /// FadeOutコルーチン停止チェック
    /// </summary>
    private void stopFadeOut()
    {
        if (this.fadeOutCoroutine != null)
        {
            StopCoroutine(this.fadeOutCoroutine);
        }
        this.fadeOutCoroutine = null;
    }


    /// <summary>
    /// 効果音再生
    /// </summary>
    public void PlaySe(string seName, float pitch = 1f, float volume = 1f)
    {
        // Muted calls return before loading, so no error is logged for an unknown name while
        // muted.
        if (this.MuteMode == true)
        {
            return;
        }

        // 存在チェック
        if (!this.isExistSe(seName))
        {
            Debug.LogError(string.Format("SE名[{0}]が見つかりません。", seName));
            return;
        }

        // デフォルト読み込み
        SeAudioSource.pitch = pitch;
        // Pitch is set on the shared source and stays there until the next PlaySe call.
        SeAudioSource.PlayOneShot(AudioClipDict[seName], volume);
    }


    /// <summary>
    /// BGM存在チェック
    /// </summary>
    private bool isExistBgm(string fileName)
    {
        // 既にロード済み
        if (AudioClipDict.ContainsKey(fileName))
        {
            // The lookup goes by name alone, so a name already loaded as an effect is returned
            // here without checking the BGM folder.
            return true;
        }


        // AudioClip読み込み
        var audioClip = Resources.Load<AudioClip>("Audio/BGM/" + fileName);

        // 存在
        if (audioClip != null)
        {
            // テーブル登録
            AudioClipDict.Add(fileName, audioClip);
            // Only clips that load are cached; a missing name returns false and is looked up in
            // Resources again on every call.
            return true;
        }

        return false;
    }


    /// <summary>
    /// SE存在チェック
    /// </summary>
    private bool isExistSe(string fileName)
    {
        // 既にロード済み
        if (AudioClipDict.ContainsKey(fileName))
        {
            // A name first loaded as music is returned here too, since both kinds share one table
            // keyed by name.
            return true;
        }

        // AudioClip読み込み
        var audioClip = Resources.Load<AudioClip>("Audio/SE/" + fileName);

        // 存在
        if (audioClip != null)
        {
            // テーブル登録
            AudioClipDict.Add(fileName, audioClip);
            return true;
        }

        return false;
    }

    public void LoadBgm(string fileName)
    {
        // Preloads the clip and drops the result; unlike PlayBgm, a missing clip logs no error.
        this.isExistBgm(fileName);
    }

    public void LoadSe(string fileName)
    {
        this.isExistSe(fileName);
    }

    /// <summary>
    /// 現在のBGMを一時停止する
    /// </summary>
    public void PauseBgm()
    {
        // Pausing during a fade leaves the fade coroutine running, since it goes by Time.time
        // rather than the playback position.
        if (this.CurrentAudioSource != null)
        {
            this.CurrentAudioSource.Pause();
        }
    }

    /// <summary>
    /// 現在のBGMを再開する
    /// </summary>
    public void ResumeBgm()
    {
        if (this.CurrentAudioSource != null)
        {
            this.CurrentAudioSource.UnPause();
        }
    }
}
