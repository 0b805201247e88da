using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's save and the current run's state. One per run: the constructor loads the saved
/// values from PlayerPrefs (keys are the field names) and each setter saves what it changes.
/// Cars 1001 to 1006 are _Car1 to _Car6; their stats are computed from their saved levels.
/// </summary>
public class Player
{
    private static Player mInstance;

    public static Player GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new Player();
        }
        return mInstance;
    }

    // Saved.
    public int _gold;
    public int _Missile;
    public int _Nitrogen;
    public int hb_numer;
    public int rongyu_number;
    public string player_name;      // null while none was ever saved
    public bool _found;             // tutorial done
    public bool _Newbie_buy;
    public int number;
    public int libao;
    public float PHB_Player_Time;   // best timed-race time, 0 while none

    public int guanka_1, guanka_2, guanka_3, guanka_4, guanka_5;
    public int guanka_6, guanka_7, guanka_8, guanka_9, guanka_10;
    public int guanka_11, guanka_12, guanka_13, guanka_14, guanka_15;
    public int guanka_16, guanka_17, guanka_18, guanka_19, guanka_20;
    public int guanka_21, guanka_22, guanka_23, guanka_24, guanka_25;
    public int guanka_101, guanka_102, guanka_103, guanka_104, guanka_105;

    public CarAttribute _Car1, _Car2, _Car3, _Car4, _Car5, _Car6;

    /// <summary>
    /// The selected car, on the same saved key as GameDataManager's gameData._id.
    /// </summary>
    public int Id
    {
        get { return PlayerPrefs.GetInt(nameof(GameData._id), 1001); }
        set
        {
            PlayerPrefs.SetInt(nameof(GameData._id), value);
            PlayerPrefs.Save();
        }
    }

    // Not saved.
    public CarData _NowData = new CarData();
    public int LeiXing = 0;         // race type: 0 stage, 1 honour, 2 timed
    public int LB_num;
    public bool LB_MT_TC;
    public bool LB_XZ_1 = true, LB_XZ_3 = true, LB_XZ_4 = true, LB_XZ_5 = true;
    public bool[] libao_xianzhi = { true, true, true, true };
    public bool meizi2;
    public bool guankaLibao;
    public int award;
    public int curLevelID;
    public string player_guankaID;
    public int shibai;
    public bool isVictory_flag;
    public int Random_Act;
    public int Random_PackageID;
    public int DropC_Act;
    public int WeChatGift;

    // The pay server's answers.
    public string SDK_001, SDK_002, SDK_007, SDK_008, SDK_011;

    // Channel switches. Purchases go through billing while IsCharge is true.
    public bool IsCharge = true;
    public string isretard = "false";
    public string isshow = "false";
    public string isBuy = "1";
    public string Iskey = "false";
    public string Libao_A = "false";

    // Name parts for a generated name: InitUI picks one of the first 22 of each.
    public string[] AiName1 = { "王", "李", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴", "徐", "孙",
        "胡", "朱", "高", "林", "何", "郭", "马", "罗", "梁", "宋", "郑", "谢" };
    public string[] AiName2 = { "小", "大", "阿", "老", "子", "文", "志", "建", "海", "春", "天", "俊",
        "立", "永", "晓", "国", "金", "云", "玉", "少", "明", "新", "家", "思" };
    public string[] AiName3 = { "明", "华", "强", "伟", "勇", "军", "杰", "涛", "斌", "超", "辉", "磊",
        "鹏", "飞", "龙", "峰", "宇", "浩", "凯", "亮", "刚", "平", "波", "东" };
    public string[] AiName4 = { "哥", "弟", "仔", "生", "儿", "风", "雷", "星", "石", "山", "川", "林",
        "虎", "豹", "鹰", "马", "剑", "刀", "火", "光", "王", "侠", "神", "车" };

    // Map page x positions.
    public float player_TwwePos1 = 0f;
    public float player_TwwePos2 = 1800f;
    public float player_TwwePos3 = 3600f;
    public float player_TwwePos4 = 5400f;
    public float player_TwwePos5 = 7200f;

    private AudioSource mMusic;

    /// <summary>
    /// The music source, on a "Music" object kept across scenes.
    /// </summary>
    public AudioSource _Music
    {
        get
        {
            if (!mMusic)
            {
                GameObject go = new GameObject("Music");
                mMusic = go.AddComponent<AudioSource>();
                Object.DontDestroyOnLoad(go);
            }
            return mMusic;
        }
    }

    private static readonly string[] StatKeys = { "jiasu", "Maxjiasu", "danqi", "daodan" };
    private static readonly string[] LockKeys = { nameof(GameData.Carlock_two), nameof(GameData.Carlock_three),
        nameof(GameData.Carlock_four), nameof(GameData.Carlock_five), nameof(GameData.Carlock_six) };

    private Player()
    {
        _gold = PlayerPrefs.GetInt(nameof(_gold), 20000);
        _Missile = PlayerPrefs.GetInt(nameof(_Missile), 0);
        _Nitrogen = PlayerPrefs.GetInt(nameof(_Nitrogen), 0);
        hb_numer = PlayerPrefs.GetInt(nameof(hb_numer), 0);
        rongyu_number = PlayerPrefs.GetInt(nameof(rongyu_number), 0);
        player_name = PlayerPrefs.HasKey(nameof(player_name)) ? PlayerPrefs.GetString(nameof(player_name)) : null;
        _found = PlayerPrefs.GetInt(nameof(_found), 0) == 1;
        _Newbie_buy = PlayerPrefs.GetInt(nameof(_Newbie_buy), 0) == 1;
        number = PlayerPrefs.GetInt(nameof(number), 0);
        libao = PlayerPrefs.GetInt(nameof(libao), 0);
        PHB_Player_Time = PlayerPrefs.GetFloat(nameof(PHB_Player_Time), 0f);
        foreach (FieldInfo field in typeof(Player).GetFields())
        {
            if (field.Name.StartsWith("guanka_"))
            {
                field.SetValue(this, PlayerPrefs.GetInt(field.Name, 0));
            }
        }
        _Car1 = LoadCar(1001);
        _Car2 = LoadCar(1002);
        _Car3 = LoadCar(1003);
        _Car4 = LoadCar(1004);
        _Car5 = LoadCar(1005);
        _Car6 = LoadCar(1006);
    }

    #region Cars
    public CarAttribute ReturnCarData()
    {
        return GetCar(Id);
    }

    public void SetPlayerCarId(int id)
    {
        Id = id;
    }

    /// <summary>
    /// Unlocks car id (1002 to 1006) in the flags GameDataManager reads.
    /// </summary>
    public void SetCarBool(int id)
    {
        if (id >= 1002 && id <= 1006)
        {
            SaveKey(LockKeys[id - 1002], 1);
        }
    }

    /// <summary>
    /// Raises one level of stat k of car id: 1 acceleration, 2 top speed, 3 nitro, 4 missile.
    /// </summary>
    public void Car_level(int id, int k)
    {
        CarAttribute car = GetCar(id);
        if (car == null)
        {
            return;
        }
        int level;
        switch (k)
        {
            case 1: level = ++car.nItemLevel_jiasu; break;
            case 2: level = ++car.nItemLevel_Maxjiasu; break;
            case 3: level = ++car.nItemLevel_danqi; break;
            case 4: level = ++car.nItemLevel_daodan; break;
            default: return;
        }
        SaveKey(LevelKey(id, k), level);
        ComputeStats(car, id);
    }

    /// <summary>
    /// Raises all four stats of car id by one level.
    /// </summary>
    public void Upgrade(int id)
    {
        for (int k = 1; k <= 4; k++)
        {
            Car_level(id, k);
        }
    }

    private CarAttribute GetCar(int id)
    {
        CarAttribute[] cars = { _Car1, _Car2, _Car3, _Car4, _Car5, _Car6 };
        return id >= 1001 && id <= 1006 ? cars[id - 1001] : null;
    }

    private static string LevelKey(int id, int k)
    {
        return "Car" + id + "_" + StatKeys[k - 1];
    }

    private static CarAttribute LoadCar(int id)
    {
        CarAttribute car = new CarAttribute();
        car.nItemLevel_jiasu = PlayerPrefs.GetInt(LevelKey(id, 1), 1);
        car.nItemLevel_Maxjiasu = PlayerPrefs.GetInt(LevelKey(id, 2), 1);
        car.nItemLevel_danqi = PlayerPrefs.GetInt(LevelKey(id, 3), 1);
        car.nItemLevel_daodan = PlayerPrefs.GetInt(LevelKey(id, 4), 1);
        ComputeStats(car, id);
        return car;
    }

    /// <summary>
    /// Base stats rise with the id (1001: 0.20, 300, 3.0 s, 0.50); each level above 1 adds its
    /// step. Stats stop at the bars' full scale (0.4, 700, 15) and the cooldown at 0.
    /// </summary>
    private static void ComputeStats(CarAttribute car, int id)
    {
        int n = id - 1001;
        car.nJiasu = Mathf.Min(0.20f + 0.02f * n + 0.002f * (car.nItemLevel_jiasu - 1), 0.4f);
        car.nMaxjiasu = Mathf.Min(300f + 40f * n + SpeedGain(car.nItemLevel_Maxjiasu), 700f);
        car.nDanQiTime = Mathf.Min(3.0f + 0.5f * n + 0.1f * (car.nItemLevel_danqi - 1), 15f);
        car.nDaoDanTime = Mathf.Max(0.50f - 0.05f * n - 0.01f * (car.nItemLevel_daodan - 1), 0f);
    }

    /// <summary>
    /// Top speed gained up to level: a raise from level 1..10 adds 3, from 11..20 adds 2, then 1.
    /// </summary>
    private static float SpeedGain(int level)
    {
        int raises = level - 1;
        return 3 * Mathf.Clamp(raises, 0, 10) + 2 * Mathf.Clamp(raises - 10, 0, 10) + Mathf.Max(raises - 20, 0);
    }
    #endregion

    #region Gold, items, name, honour
    /// <summary>
    /// Spends n gold; false, and nothing spent, when there is too little.
    /// </summary>
    public bool UseGold(int n)
    {
        if (_gold < n)
        {
            return false;
        }
        Save(ref _gold, nameof(_gold), _gold - n);
        Notify();
        return true;
    }

    /// <summary>
    /// Adds n missiles (kind 1) or nitro (kind 2).
    /// </summary>
    public void SetItemNum(int kind, int n)
    {
        if (kind == 1)
        {
            Save(ref _Missile, nameof(_Missile), _Missile + n);
        }
        else if (kind == 2)
        {
            Save(ref _Nitrogen, nameof(_Nitrogen), _Nitrogen + n);
        }
        else
        {
            return;
        }
        Notify();
    }

    public void AddProp(int kind, int n)
    {
        SetItemNum(kind, n);
    }

    public void UseMissileNum()
    {
        if (_Missile > 0)
        {
            Save(ref _Missile, nameof(_Missile), _Missile - 1);
            Notify();
        }
    }

    /// <summary>
    /// Adds one red envelope.
    /// </summary>
    public void SetHB()
    {
        Save(ref hb_numer, nameof(hb_numer), hb_numer + 1);
        Notify();
    }

    public void SavePlayerName(string name)
    {
        player_name = name;
        PlayerPrefs.SetString(nameof(player_name), name);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Honour for a finishing place: 1st adds 5, 2nd 4 ... 5th 1, worse nothing.
    /// </summary>
    public void SetRongYu(int rank)
    {
        int add = rank >= 1 && rank <= 5 ? 6 - rank : 0;
        Save(ref rongyu_number, nameof(rongyu_number), rongyu_number + add);
        Notify();
    }

    /// <summary>
    /// Keeps the best (lowest non-zero) timed-race time.
    /// </summary>
    public void SetPHB_Player_Time(float t)
    {
        if (t > 0f && (PHB_Player_Time <= 0f || t < PHB_Player_Time))
        {
            PHB_Player_Time = t;
            PlayerPrefs.SetFloat(nameof(PHB_Player_Time), t);
            PlayerPrefs.Save();
        }
    }
    #endregion

    #region Packs, awards, tutorial
    public void Set_NovicePackage()
    {
        _Newbie_buy = true;
        SaveKey(nameof(_Newbie_buy), 1);
    }

    public void SetNumber(int n)
    {
        Save(ref number, nameof(number), n);
    }

    public void SetLibao(int n)
    {
        Save(ref libao, nameof(libao), n);
    }

    /// <summary>
    /// Gives level award n. What an award holds is not in the code, so it is recorded under
    /// "award_n" and logged; award is cleared.
    /// </summary>
    public void SetAward2(int n)
    {
        SaveKey("award_" + n, 1);
        Debug.Log("award " + n + " given");
        award = 0;
    }

    public void SetXinShouJiaoCheng()
    {
        _found = true;
        SaveKey(nameof(_found), 1);
    }

    public void XinShouOK()
    {
        SetXinShouJiaoCheng();
    }

    public int GetLeiXing()
    {
        return LeiXing;
    }
    #endregion

    #region Stages
    public void Set_GuanKa_1() { Save(ref guanka_1, nameof(guanka_1), 1); }
    public void Set_GuanKa_2() { Save(ref guanka_2, nameof(guanka_2), 1); }
    public void Set_GuanKa_3() { Save(ref guanka_3, nameof(guanka_3), 1); }
    public void Set_GuanKa_4() { Save(ref guanka_4, nameof(guanka_4), 1); }
    public void Set_GuanKa_5() { Save(ref guanka_5, nameof(guanka_5), 1); }
    public void Set_GuanKa_6() { Save(ref guanka_6, nameof(guanka_6), 1); }
    public void Set_GuanKa_7() { Save(ref guanka_7, nameof(guanka_7), 1); }
    public void Set_GuanKa_8() { Save(ref guanka_8, nameof(guanka_8), 1); }
    public void Set_GuanKa_9() { Save(ref guanka_9, nameof(guanka_9), 1); }
    public void Set_GuanKa_10() { Save(ref guanka_10, nameof(guanka_10), 1); }
    public void Set_GuanKa_11() { Save(ref guanka_11, nameof(guanka_11), 1); }
    public void Set_GuanKa_12() { Save(ref guanka_12, nameof(guanka_12), 1); }
    public void Set_GuanKa_13() { Save(ref guanka_13, nameof(guanka_13), 1); }
    public void Set_GuanKa_14() { Save(ref guanka_14, nameof(guanka_14), 1); }
    public void Set_GuanKa_15() { Save(ref guanka_15, nameof(guanka_15), 1); }
    public void Set_GuanKa_16() { Save(ref guanka_16, nameof(guanka_16), 1); }
    public void Set_GuanKa_17() { Save(ref guanka_17, nameof(guanka_17), 1); }
    public void Set_GuanKa_18() { Save(ref guanka_18, nameof(guanka_18), 1); }
    public void Set_GuanKa_19() { Save(ref guanka_19, nameof(guanka_19), 1); }
    public void Set_GuanKa_20() { Save(ref guanka_20, nameof(guanka_20), 1); }
    public void Set_GuanKa_21() { Save(ref guanka_21, nameof(guanka_21), 1); }
    public void Set_GuanKa_22() { Save(ref guanka_22, nameof(guanka_22), 1); }
    public void Set_GuanKa_23() { Save(ref guanka_23, nameof(guanka_23), 1); }
    public void Set_GuanKa_24() { Save(ref guanka_24, nameof(guanka_24), 1); }
    public void Set_GuanKa_25() { Save(ref guanka_25, nameof(guanka_25), 1); }
    public void Set_GuanKa_101() { Save(ref guanka_101, nameof(guanka_101), 1); }
    public void Set_GuanKa_102() { Save(ref guanka_102, nameof(guanka_102), 1); }
    public void Set_GuanKa_103() { Save(ref guanka_103, nameof(guanka_103), 1); }
    public void Set_GuanKa_104() { Save(ref guanka_104, nameof(guanka_104), 1); }
    public void Set_GuanKa_105() { Save(ref guanka_105, nameof(guanka_105), 1); }
    #endregion

    // Sets a saved int field and writes it under key.
    private static void Save(ref int field, string key, int value)
    {
        field = value;
        SaveKey(key, value);
    }

    private static void SaveKey(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    private void Notify()
    {
        SDUILogic.Instance.NotifyUpdate(this);
    }
}
