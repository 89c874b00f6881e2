/*
 * Plays background music and sound effects through pools of AudioSource components added to the
 * manager's own GameObject, with the on/off switches stored in PlayerPrefs. Music and effects use
 * separate static lists, and the play methods pick up the clip array and the host object through
 * the static Instance, which Awake assigns. Update fades the first music source toward silence
 * while MusicLeapStop is set. Otherwise it raises that source toward full volume while it sits
 * between 0.05 and 0.9.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 声音管理
/// </summary>
public class AudioManager : MonoSingleMode<AudioManager>
{
    
    /// <summary>
    /// Index into MusicAudioCp of the track ChangeMusic last picked; it starts at 0, so the first
    /// switch plays index 1.
    /// </summary>
    public static int MusicIndex = 0;
    /// <summary>
    /// 更换音乐的最大的随机下标
    /// </summary>
    private const int ChangeMusicMaxIndex = 5;

    #region 公有变量
    /// <summary>
    /// Assigned in Awake; every static play method dereferences it, so none of them can run before
    /// Awake.
    /// </summary>
    public static AudioManager Instance;

    /// <summary>
    /// 总的声音
    /// </summary>
    public AudioClip[] AudioCp;
    /// <summary>
    /// 背景音乐
    /// </summary>
    public AudioClip[] MusicAudioCp;

    /// <summary>
    /// Effect sources grow by one whenever every existing source is busy; nothing in this class
    /// removes entries.
    /// </summary>
    private static List<AudioSource> List_SoundAS = new List<AudioSource>();
    private static List<AudioSource> List_MusicAS = new List<AudioSource>();

    /// <summary>
    /// Set by StopBackGroundMusic to start Update's fade-out; PlayMusic, Awake and the MusicSwitch
    /// setter clear it.
    /// </summary>
    public static bool MusicLeapStop = false;
    #endregion

    #region 公有属性
    /// <summary>
    /// 取得或设置音乐开关
    /// </summary>
    public static bool MusicSwitch
    {
        get
        {
            // A missing key reads as 1, so music is on until it is first turned off.
            return PlayerPrefs.GetInt("MusicSwitch", 1) == 1;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("MusicSwitch", 1);
            }
            else
            {
                PlayerPrefs.SetInt("MusicSwitch", 0);
            }

            // Applies the new state to existing music sources at once: 0.05 when on, the lower
            // bound Update's fade-in accepts, or 0 when off.
            foreach (var t in List_MusicAS)
            {
                if (PlayerPrefs.GetInt("MusicSwitch") == 1)
                {
                    t.volume = 0.05f;
                }
                else
                {
                    t.volume = 0f;
                }

                MusicLeapStop = false;// 恢复音量渐变
            }
        }
    }
    /// <summary>
    /// 取得或设置音效开关
    /// </summary>
    public static bool SoundSwitch
    {
        get
        {
            return PlayerPrefs.GetInt("SoundSwitch", 1) == 1;
        }
        // Only the stored flag changes; effect sources already playing keep their volume until
        // they are reused.
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("SoundSwitch", 1);
            }
            else
            {
                PlayerPrefs.SetInt("SoundSwitch", 0);
            }
        }
    }

    public static bool Switch
    {
        get
        {
            return PlayerPrefs.GetInt("AudioSwitch", 1) == 1;
        }
        set
        {
            if (value)
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 0;
            }

            // Casting the listener volume stores exactly 1 or 0, matching the key's on/off
            // meaning.
            PlayerPrefs.SetInt("AudioSwitch", (int)AudioListener.volume);
        }
    }
    /// <summary>
    /// 判断是否正在播放音乐
    /// </summary>
    public static bool IsPlaying
    {
        get
        {
            // Looks at effect sources only; music sources are not counted.
            foreach (var t in List_SoundAS)
            {
                if (t.isPlaying)
                    return true;
            }

            return false;
        }
    }
    #endregion
    /// <summary>
    /// 更换音乐
    /// </summary>
    /// <returns></returns>
    private static int ChangeMusic()
    {
        MusicIndex++;
        // Wraps to 0 at ChangeMusicMaxIndex, so successive switches cycle 1, 2, 3, 4, 0, and
        // MusicAudioCp needs at least five entries.
        if (MusicIndex >= ChangeMusicMaxIndex)
        {
            MusicIndex = 0;
        }
        
        return MusicIndex;
    }
    /// <summary>
    /// 切换背景音乐
    /// </summary>
    public void SwichBackGroundMusic()
    {
        // Slot 0 of AudioCp is overwritten with the chosen track, so PlayMusic(0) plays it and
        // slot 0 doubles as the current background track.
        AudioCp[0] = MusicAudioCp[ChangeMusic()];
        PlayMusic(0);
    }
    /// <summary>
    /// 停止播放背景音乐
    /// </summary>
    public void StopBackGroundMusic()
    {
        // Only sets the flag; Update lowers the volume over later frames and the source is never
        // stopped here.
        MusicLeapStop = true;
    }

    #region 生命周期函数
    void Awake()
    {
        Instance = this;

        // The listener volume is reapplied from the stored switch on each Awake.
        if (Switch)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
        
        MusicLeapStop = false;
        // Starts AudioCp[0] as the initial looping background track.
        PlayMusic(0);
        Debug.Log("开始播放声音"+Switch);
    }


    #endregion
    #region 播放声音
    //循环音乐播放 参数ID 
    public static void PlayMusic(int id)
    {
        // 遍历看看有没有空的来播放  
        for (var index = 0; index < List_MusicAS.Count; index++)
        {
            var t = List_MusicAS[index];

            // An idle music source is reused first, so a stopped track is replaced without
            // creating a component.
            if (!t.isPlaying)
            {
                t.clip = Instance.AudioCp[id];
                t.volume = MusicVolume(id);
                t.loop = true;
                t.Play();
                return;
            }
        }
        // 如果没找到就重新创建  
        if(List_MusicAS.Count == 0)
        {
            // A new source is created only when the list is empty. Otherwise the last music source
            // is reassigned and restarted even while playing, so this path never holds more than
            // one music source.
            List_MusicAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        }
        List_MusicAS[List_MusicAS.Count - 1].playOnAwake = false;
        List_MusicAS[List_MusicAS.Count - 1].clip = Instance.AudioCp[id];
        List_MusicAS[List_MusicAS.Count - 1].volume = MusicVolume(id);
        List_MusicAS[List_MusicAS.Count - 1].loop = true;
        List_MusicAS[List_MusicAS.Count - 1].Play();

        // Clears any pending fade so the new track can rise in Update.
        MusicLeapStop = false;
    }
    /// <summary>
    /// 播放音频
    /// </summary>
    /// <param name="id"></param>
    /// <param name="loop"></param>
    public static void PlaySound(int id, bool loop = false)
    {
        // 遍历看看有没有空的来播放  
        foreach (var t in List_SoundAS)
        {
            if (!t.isPlaying)
            {
                t.clip = Instance.AudioCp[id];
                t.volume = SoundVolume(id);
                t.loop = loop;
                t.Play();
                return;
            }
        }

        // 如果没找到就重新创建  
        List_SoundAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        List_SoundAS[List_SoundAS.Count - 1].playOnAwake = false;
        List_SoundAS[List_SoundAS.Count - 1].clip = Instance.AudioCp[id];
        List_SoundAS[List_SoundAS.Count - 1].volume = SoundVolume(id);
        List_SoundAS[List_SoundAS.Count - 1].loop = loop;
        List_SoundAS[List_SoundAS.Count - 1].Play();
    }
    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="_ac"></param>
    /// <param name="_volume"></param>
    /// <param name="_loop"></param>
    public static void PlaySound(AudioClip _ac, float _volume = 1, bool _loop = false)
    {
        // 遍历看看有没有空的来播放  
        foreach (var t in List_SoundAS)
        {
            if (!t.isPlaying)
            {
                t.clip = _ac;
                // When effects are switched off the clip still plays, just at volume 0.
                t.volume = SoundSwitch ? _volume : 0;
                t.loop = _loop;
                t.Play();
                return;
            }
        }
        // 如果没找到就重新创建   
        List_SoundAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        List_SoundAS[List_SoundAS.Count - 1].playOnAwake = false;
        List_SoundAS[List_SoundAS.Count - 1].clip = _ac;
        List_SoundAS[List_SoundAS.Count - 1].volume = SoundSwitch ? _volume : 0;
        List_SoundAS[List_SoundAS.Count - 1].loop = _loop;
        List_SoundAS[List_SoundAS.Count - 1].Play();
    }

    /// <summary>
    /// 停止播放声音
    /// </summary>
    /// <param name="id"></param>
    public static void Stop(int id)
    {
        foreach (var t in List_SoundAS)
        {
            // Stops every effect source currently playing that clip; music sources are not
            // checked.
            if (t.isPlaying && t.clip == Instance.AudioCp[id])
                t.Stop();
        }
    }
    #endregion
    private static float MusicVolume(int id)
    {
        if (MusicSwitch == false)// 如果音乐开关没有打开就返回0  
        {
            return 0;
        }
        // 0.05 is the low end of Update's fade-in range. At 60 fps the first step gives 0.05 +
        // 0.95 × (0.0167 × 0.2) ≈ 0.053, and the fade stops once the volume passes 0.9.
        return 0.05f;
    }

    private static float SoundVolume(int id)
    {
        if (SoundSwitch == false)// 如果音效开关没有打开就返回0  
        {
            return 0;
        }

        // Effects play at full volume when their switch is on.
        return 1;
    }


    // Update is called once per frame
    void Update()
    {
        if(List_MusicAS.Count != 0)
        {
            if (MusicLeapStop == true)
            {
                // Each frame removes a deltaTime × 0.6 share of the remaining volume, for example
                // about 1% at 60 fps, so the volume approaches 0 without the clip stopping.
                List_MusicAS[0].volume = Mathf.Lerp(List_MusicAS[0].volume, 0, Time.deltaTime * 0.6f);
            }
            else
            {
                // A source at 0 stays silent and one above 0.9 is left as is, so only a volume
                // started at 0.05 or more is raised.
                if (List_MusicAS[0].volume >= 0.05f && List_MusicAS[0].volume <= 0.9f)
                {
                    List_MusicAS[0].volume = Mathf.Lerp(List_MusicAS[0].volume, 1, Time.deltaTime * 0.2f);
                }
            }
        }
    }
}
