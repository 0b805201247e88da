/*
 * Drives a selection screen for six cars, ids 1001 to 1006, whose chosen id is kept both in
 * GameDataManager's gameData and in the Player singleton. Start loads gameData and scales the
 * chosen car's four raw stats into bar lengths of at most 1. It stores them in Player._NowData and
 * lays out the screen: one car model stays in view, a title sprite is named, and lock-dependent
 * widgets are shown or hidden by scaling them to one or zero. OnZhuoButton and OnYouButton step
 * the id with wrap-around. RefresUI then relays the screen, SetShuXing animates the bars from the
 * stored stats to the new car's, and gameData is saved.
 */
using UnityEngine;

/// <summary>
/// Relies on a GameDataManager on the same GameObject: Start, both button handlers and RefresUI
/// fetch it with GetComponent and call Load on it before reading gameData.
/// </summary>
public class GenghuanCar : MonoBehaviour
{
    /// <summary>
    /// Models of the six cars, one per id from 1001 to 1006. The selected one is placed at a fixed
    /// local position that differs per car, and every other one is moved to (0, 200, 0). Nothing in
    /// this class assigns these or the widget fields below, so they must be set on the component
    /// before Start runs, or the first access throws.
    /// </summary>
    public Transform Car_1;
    public Transform Car_2;
    public Transform Car_3;
    public Transform Car_4;
    public Transform Car_5;
    public Transform Car_6;

    /// <summary>
    /// Four stat bars whose x scale is the bar length: _tiao1 shows the value derived from nJiasu,
    /// _tiao2 from nMaxjiasu, _tiao3 from nDanQiTime and _tiao4 from nDaoDanTime.
    /// </summary>
    public UISprite _tiao1;
    public UISprite _tiao2;
    public UISprite _tiao3;
    public UISprite _tiao4;
    /// <summary>
    /// Title sprite; its spriteName is switched to a different logo name for each car id, in both
    /// Start and RefresUI.
    /// </summary>
    public UISprite _biaoti;

    /// <summary>
    /// Shown (scale 1) only while the current car's Carlock flag is false. Car 1001 has no flag
    /// checked anywhere in this class and always hides it.
    /// </summary>
    public UISprite _suo;

    /// <summary>
    /// Tweens driving the four bars' scales. SetShuXing plays them forward over 0.2 seconds from
    /// the stored stats to the new car's, and OnInitAction replays them in reverse with the same x
    /// at both ends.
    /// </summary>
    public TweenScale _tiao1Scale;
    public TweenScale _tiao2Scale;
    public TweenScale _tiao3Scale;
    public TweenScale _tiao4Scale;

    /// <summary>
    /// Every branch scales _XuanzeGuanka and _Gaizhuang_yes together, and _GoumaiCar,
    /// sprite_jinbigoumai and _suo together, always to opposite values. A change to one branch must
    /// keep these five widgets in step.
    /// </summary>
    public UISprite _XuanzeGuanka;
    public UISprite _GoumaiCar;
    /// <summary>
    /// Label given a per-car number: 60000 for id 1002, rising by 60000 for each later id up to
    /// 300000 for 1006. No code path for 1001 writes it, so it keeps whatever text it last had.
    /// </summary>
    public UILabel _gold;

    public UISprite _Gaizhuang_yes;
    public UISprite sprite_jinbigoumai;
    // Use this for initialization
    void Start()
    {
        // Start handles only the id saved in gameData; the Player's own Id is not consulted here,
        // unlike in SetShuXing.
        GameDataManager _gameDataManager = this.gameObject.GetComponent<GameDataManager>();
        // Load is called before gameData is read. Every method here that reads gameData first
        // loads it the same way.
        _gameDataManager.Load();
        // One branch per id from 1001 to 1006, each repeating the same stat math against its own
        // _CarN. An id outside that range matches no branch, so no bar, title, model or widget is
        // touched and _NowData keeps its previous values.
        if (_gameDataManager.gameData._id == 1001)
        {
            Player _player = Player.GetInstance();

            // Raw ratios (n-prefixed) and the clamped bar values. All start at 0, but each is
            // overwritten below before it is used.
            float nJiasu = 0;
            float nMaxjiasu = 0;
            float nDanqiTime = 0;
            float daodantime = 0;


            float daodan = 0;
            float jiasu = 0;
            float Maxjiasu = 0;
            float danqi = 0;

            // The nJiasu bar is measured against 0.4, so 0.4 or more fills it. Example: 0.3 / 0.4
            // = 0.75, a three-quarter bar; 0.6 / 0.4 = 1.5, which is cut to 1 below.
            nJiasu = _player._Car1.nJiasu / 0.4f;
            // Only the top is clamped: a negative raw value passes straight through as a negative
            // x scale.
            if (nJiasu >= 1)
            {
                jiasu = 1;
            }
            else
            {
                jiasu = nJiasu;
            }

            // The nMaxjiasu bar is measured against 700 and clamped at 1 the same way, so 700 or
            // more gives a full bar. Example: 1400 gives a ratio of 2, which is cut to 1.
            nMaxjiasu = _player._Car1.nMaxjiasu / 700;
            if (nMaxjiasu >= 1)
            {
                Maxjiasu = 1;
            }
            else
            {
                Maxjiasu = nMaxjiasu;
            }

            // The nDanQiTime bar is measured against 15. Example: 30 gives a ratio of 2, which is
            // cut to 1.
            nDanqiTime = _player._Car1.nDanQiTime / 15;
            if (nDanqiTime >= 1)
            {
                danqi = 1;
            }
            else
            {
                danqi = nDanqiTime;
            }

            // The nDaoDanTime bar runs the other way: the time is not divided by anything, and a
            // larger time gives a shorter bar.
            daodantime = _player._Car1.nDaoDanTime;
            if (daodantime <= 0)
            {
                // A time of zero or less gives a full bar.
                daodan = 1;
            }
            else
            {
                // Example: 0.25 gives 0.75. The low end is not clamped, so 1.5 gives -0.5.
                daodan = 1 - daodantime;
            }


            // These four values are the baseline that SetShuXing tweens from on the next car
            // change, and the values OnInitAction re-applies. Writing them here lets the first
            // button press animate from the current car's bars.
            _player._NowData._jiasu = jiasu;
            _player._NowData._Maxjiasu = Maxjiasu;
            _player._NowData._danqi = danqi;
            _player._NowData._daodan = daodan;


            // Only x takes the value; y and z stay at 1, so each bar changes length but not
            // height.
            _tiao1.transform.localScale = new Vector3(jiasu, 1, 1);
            _tiao2.transform.localScale = new Vector3(Maxjiasu, 1, 1);
            _tiao3.transform.localScale = new Vector3(danqi, 1, 1);
            _tiao4.transform.localScale = new Vector3(daodan, 1, 1);
            // Title name for car 1001. RefresUI's 1001 branch sets the same name, and the two
            // lists must stay in step.
            _biaoti.spriteName = "logo_TT";

            // Car 1001 gets, unconditionally, the layout that the other cars get when their
            // Carlock flag is true.
            _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
            sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            _suo.transform.localScale = new Vector3(0, 0, 0);
            _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
            _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
            // Car_1 is already a Transform, so .transform returns the same object. The selected
            // model goes to its own viewing position.
            Car_1.transform.localPosition = new Vector3(0.28f, 0.27f, 1.05f);
            // (0, 200, 0) is where every unselected model is parked. All five others are set each
            // time, so a model left in view by an earlier selection is moved away.
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);


        }
        else if (_gameDataManager.gameData._id == 1002)
        {
            // Same steps as the 1001 branch, reading _player._Car2 and adding a lock check on
            // Carlock_two.
            Player _player = Player.GetInstance();

            float nJiasu = 0;
            float nMaxjiasu = 0;
            float nDanqiTime = 0;
            float daodantime = 0;


            float daodan = 0;
            float jiasu = 0;
            float Maxjiasu = 0;
            float danqi = 0;

            nJiasu = _player._Car2.nJiasu / 0.4f;
            if (nJiasu >= 1)
            {
                jiasu = 1;
            }
            else
            {
                jiasu = nJiasu;
            }

            nMaxjiasu = _player._Car2.nMaxjiasu / 700;
            if (nMaxjiasu >= 1)
            {
                Maxjiasu = 1;
            }
            else
            {
                Maxjiasu = nMaxjiasu;
            }

            nDanqiTime = _player._Car2.nDanQiTime / 15;
            if (nDanqiTime >= 1)
            {
                danqi = 1;
            }
            else
            {
                danqi = nDanqiTime;
            }

            daodantime = _player._Car2.nDaoDanTime;
            if (daodantime <= 0)
            {
                daodan = 1;
            }
            else
            {
                daodan = 1 - daodantime;
            }


            _player._NowData._jiasu = jiasu;
            _player._NowData._Maxjiasu = Maxjiasu;
            _player._NowData._danqi = danqi;
            _player._NowData._daodan = daodan;

            _tiao1.transform.localScale = new Vector3(jiasu, 1, 1);
            _tiao2.transform.localScale = new Vector3(Maxjiasu, 1, 1);
            _tiao3.transform.localScale = new Vector3(danqi, 1, 1);
            _tiao4.transform.localScale = new Vector3(daodan, 1, 1);
            _biaoti.spriteName = "logo_baoshijie";
            // Car 1002's viewing position differs from 1001's only in y: 0.28 instead of 0.27.
            Car_2.transform.localPosition = new Vector3(0.28f, 0.28f, 1.05f);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);

            // True gives the same layout as car 1001: _suo, _GoumaiCar and sprite_jinbigoumai
            // hidden, and _XuanzeGuanka and _Gaizhuang_yes shown. False reverses all five.
            if (_gameDataManager.gameData.Carlock_two)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
                // In Start, 1002 writes _gold only while Carlock_two is false. Ids 1003 to 1006
                // write it whatever their flag holds, and RefresUI writes it for 1002
                // unconditionally.
                _gold.text = 60000.ToString();
            }

        }
        else if (_gameDataManager.gameData._id == 1003)
        {
            // Same steps again, reading _player._Car3, with the lock check on Carlock_three.
            Player _player = Player.GetInstance();

            float nJiasu = 0;
            float nMaxjiasu = 0;
            float nDanqiTime = 0;
            float daodantime = 0;


            float daodan = 0;
            float jiasu = 0;
            float Maxjiasu = 0;
            float danqi = 0;

            nJiasu = _player._Car3.nJiasu / 0.4f;
            if (nJiasu >= 1)
            {
                jiasu = 1;
            }
            else
            {
                jiasu = nJiasu;
            }

            nMaxjiasu = _player._Car3.nMaxjiasu / 700;
            if (nMaxjiasu >= 1)
            {
                Maxjiasu = 1;
            }
            else
            {
                Maxjiasu = nMaxjiasu;
            }

            nDanqiTime = _player._Car3.nDanQiTime / 15;
            if (nDanqiTime >= 1)
            {
                danqi = 1;
            }
            else
            {
                danqi = nDanqiTime;
            }

            daodantime = _player._Car3.nDaoDanTime;
            if (daodantime <= 0)
            {
                daodan = 1;
            }
            else
            {
                daodan = 1 - daodantime;
            }


            _player._NowData._jiasu = jiasu;
            _player._NowData._Maxjiasu = Maxjiasu;
            _player._NowData._danqi = danqi;
            _player._NowData._daodan = daodan;

            _tiao1.transform.localScale = new Vector3(jiasu, 1, 1);
            _tiao2.transform.localScale = new Vector3(Maxjiasu, 1, 1);
            _tiao3.transform.localScale = new Vector3(danqi, 1, 1);
            _tiao4.transform.localScale = new Vector3(daodan, 1, 1);
            _biaoti.spriteName = "logo_hummer";
            // Written before the lock check, so the label changes even when Carlock_three is true.
            _gold.text = 120000.ToString();
            Car_3.transform.localPosition = new Vector3(0.6f, 0.19f, 1.05f);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);
            if (_gameDataManager.gameData.Carlock_three)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else if (_gameDataManager.gameData._id == 1004)
        {
            // Same steps, reading _player._Car4, with the lock check on Carlock_four and a label
            // of 180000.
            Player _player = Player.GetInstance();

            float nJiasu = 0;
            float nMaxjiasu = 0;
            float nDanqiTime = 0;
            float daodantime = 0;


            float daodan = 0;
            float jiasu = 0;
            float Maxjiasu = 0;
            float danqi = 0;

            nJiasu = _player._Car4.nJiasu / 0.4f;
            if (nJiasu >= 1)
            {
                jiasu = 1;
            }
            else
            {
                jiasu = nJiasu;
            }

            nMaxjiasu = _player._Car4.nMaxjiasu / 700;
            if (nMaxjiasu >= 1)
            {
                Maxjiasu = 1;
            }
            else
            {
                Maxjiasu = nMaxjiasu;
            }

            nDanqiTime = _player._Car4.nDanQiTime / 15;
            if (nDanqiTime >= 1)
            {
                danqi = 1;
            }
            else
            {
                danqi = nDanqiTime;
            }

            // As in every branch, a zero or negative nDaoDanTime gives a full bar; otherwise the
            // bar is 1 minus the time.
            daodantime = _player._Car4.nDaoDanTime;
            if (daodantime <= 0)
            {
                daodan = 1;
            }
            else
            {
                daodan = 1 - daodantime;
            }

            _player._NowData._jiasu = jiasu;
            _player._NowData._Maxjiasu = Maxjiasu;
            _player._NowData._danqi = danqi;
            _player._NowData._daodan = daodan;


            _tiao1.transform.localScale = new Vector3(jiasu, 1, 1);
            _tiao2.transform.localScale = new Vector3(Maxjiasu, 1, 1);
            _tiao3.transform.localScale = new Vector3(danqi, 1, 1);
            _tiao4.transform.localScale = new Vector3(daodan, 1, 1);
            _biaoti.spriteName = "logo_audiu";
            _gold.text = 180000.ToString();
            Car_4.transform.localPosition = new Vector3(0.5f, 0.26f, 1.05f);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);
            if (_gameDataManager.gameData.Carlock_four)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else if (_gameDataManager.gameData._id == 1005)
        {
            // Same steps, reading _player._Car5, with the lock check on Carlock_five and a label
            // of 240000.
            Player _player = Player.GetInstance();

            float nJiasu = 0;
            float nMaxjiasu = 0;
            float nDanqiTime = 0;
            float daodantime = 0;


            float daodan = 0;
            float jiasu = 0;
            float Maxjiasu = 0;
            float danqi = 0;

            nJiasu = _player._Car5.nJiasu / 0.4f;
            if (nJiasu >= 1)
            {
                jiasu = 1;
            }
            else
            {
                jiasu = nJiasu;
            }

            nMaxjiasu = _player._Car5.nMaxjiasu / 700;
            if (nMaxjiasu >= 1)
            {
                Maxjiasu = 1;
            }
            else
            {
                Maxjiasu = nMaxjiasu;
            }

            nDanqiTime = _player._Car5.nDanQiTime / 15;
            if (nDanqiTime >= 1)
            {
                danqi = 1;
            }
            else
            {
                danqi = nDanqiTime;
            }

            daodantime = _player._Car5.nDaoDanTime;
            if (daodantime <= 0)
            {
                daodan = 1;
            }
            else
            {
                daodan = 1 - daodantime;
            }

            _player._NowData._jiasu = jiasu;
            _player._NowData._Maxjiasu = Maxjiasu;
            _player._NowData._danqi = danqi;
            _player._NowData._daodan = daodan;


            _tiao1.transform.localScale = new Vector3(jiasu, 1, 1);
            _tiao2.transform.localScale = new Vector3(Maxjiasu, 1, 1);
            _tiao3.transform.localScale = new Vector3(danqi, 1, 1);
            _tiao4.transform.localScale = new Vector3(daodan, 1, 1);
            _biaoti.spriteName = "logo_lanbo";
            _gold.text = 240000.ToString();
            Car_5.transform.localPosition = new Vector3(0.4f, 0.221f, 1.05f);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);
            if (_gameDataManager.gameData.Carlock_five)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
            }

        }
        else if (_gameDataManager.gameData._id == 1006)
        {
            // Same steps, reading _player._Car6, with the lock check on Carlock_six and a label of
            // 300000.
            Player _player = Player.GetInstance();

            float nJiasu = 0;
            float nMaxjiasu = 0;
            float nDanqiTime = 0;
            float daodantime = 0;


            float daodan = 0;
            float jiasu = 0;
            float Maxjiasu = 0;
            float danqi = 0;

            nJiasu = _player._Car6.nJiasu / 0.4f;
            if (nJiasu >= 1)
            {
                jiasu = 1;
            }
            else
            {
                jiasu = nJiasu;
            }

            nMaxjiasu = _player._Car6.nMaxjiasu / 700;
            if (nMaxjiasu >= 1)
            {
                Maxjiasu = 1;
            }
            else
            {
                Maxjiasu = nMaxjiasu;
            }

            nDanqiTime = _player._Car6.nDanQiTime / 15;
            if (nDanqiTime >= 1)
            {
                danqi = 1;
            }
            else
            {
                danqi = nDanqiTime;
            }

            daodantime = _player._Car6.nDaoDanTime;
            if (daodantime <= 0)
            {
                daodan = 1;
            }
            else
            {
                daodan = 1 - daodantime;
            }

            _player._NowData._jiasu = jiasu;
            _player._NowData._Maxjiasu = Maxjiasu;
            _player._NowData._danqi = danqi;
            _player._NowData._daodan = daodan;


            _tiao1.transform.localScale = new Vector3(jiasu, 1, 1);
            _tiao2.transform.localScale = new Vector3(Maxjiasu, 1, 1);
            _tiao3.transform.localScale = new Vector3(danqi, 1, 1);
            _tiao4.transform.localScale = new Vector3(daodan, 1, 1);
            _biaoti.spriteName = "logo_falali";
            _gold.text = 300000.ToString();
            Car_6.transform.localPosition = new Vector3(0.5f, 0.224f, 1.05f);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            if (_gameDataManager.gameData.Carlock_six)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    /// <summary>
    /// Steps the selection forward from 1001 up to CarMax, then back to 1001. gameData._id and the
    /// Player's car id are given the same new value, because Start and RefresUI read gameData while
    /// SetShuXing reads Player.Id.
    /// </summary>
    public void OnZhuoButton()
    {
        // Scheduled first, but runs 0.2 seconds later, after RefresUI's SetShuXing has started its
        // 0.2-second tweens and updated _NowData, so OnInitAction reads the new car's values. The
        // string must match the method name exactly, since Invoke looks it up by name.
        Invoke("OnInitAction", 0.2f);
        GameDataManager _gameDataManager = this.gameObject.GetComponent<GameDataManager>();
        _gameDataManager.Load();
        // Example with CarMax 1006: 1003 becomes 1004, and 1006 wraps to 1001. An id above CarMax
        // matches neither branch and is left unchanged.
        int CarId = _gameDataManager.gameData._id;
        int carMax = _gameDataManager.gameData.CarMax;
        if (CarId < carMax)
        {
            _gameDataManager.gameData._id = CarId + 1;
            Player.GetInstance().SetPlayerCarId(CarId + 1);
        }
        else if (CarId == carMax)
        {
            // Wraps from the last car back to the first. 1001 is the fixed first id, while the
            // last comes from gameData.CarMax.
            _gameDataManager.gameData._id = 1001;
            Player.GetInstance().SetPlayerCarId(1001);
        }
        // SetPlayerCarId has already stored the new id, so RefresUI's Load reads it back before
        // Save writes gameData again.
        this.RefresUI();
        // Save runs last, after RefresUI, so whatever gameData holds at that point is what gets
        // written.
        _gameDataManager.Save();
    }

    /// <summary>
    /// Mirror of OnZhuoButton: steps backward, with 1001 wrapping to CarMax, then relays, schedules
    /// OnInitAction and saves in the same order.
    /// </summary>
    public void OnYouButton()
    {
        Invoke("OnInitAction", 0.2f);
        GameDataManager _gameDataManager = this.gameObject.GetComponent<GameDataManager>();
        _gameDataManager.Load();
        int nId = _gameDataManager.gameData._id;
        int carMax = _gameDataManager.gameData.CarMax;
        // Example with CarMax 1006: 1004 becomes 1003, and 1001 wraps to 1006. An id below 1001
        // matches neither branch and is left unchanged.
        if (nId > 1001)
        {
            _gameDataManager.gameData._id = nId - 1;
            Player.GetInstance().SetPlayerCarId(nId - 1);
        }
        else if (nId == 1001)
        {
            // The last reachable car is whatever CarMax holds. An id above 1006 would match no
            // layout branch in RefresUI or Start.
            _gameDataManager.gameData._id = carMax;
            Player.GetInstance().SetPlayerCarId(carMax);
        }
        // Logs the id now held in gameData, after the step and before RefresUI reloads.
        print("当前车辆ID =" + _gameDataManager.gameData._id);
        this.RefresUI();
        _gameDataManager.Save();
    }

    /// <summary>
    /// Relays the screen for the id in gameData. SetShuXing animates the bars first; then the
    /// branch for the id places the models and sets the title, _gold and lock widgets as Start
    /// does, without recomputing the bars itself. An unmatched id still runs SetShuXing but leaves
    /// the layout as it was.
    /// </summary>
    public void RefresUI()
    {
        GameDataManager _gameDataManager = this.gameObject.GetComponent<GameDataManager>();
        // Reloads gameData before its id and lock flags are read below.
        _gameDataManager.Load();
        // Runs before the layout branches. It takes the car from Player.Id rather than gameData
        // and updates _NowData, so callers set both ids before calling here.
        this.SetShuXing();
        if (_gameDataManager.gameData._id == 1001)
        {
            Car_1.transform.localPosition = new Vector3(0.28f, 0.27f, 1.05f);
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);
            // Title names here must match the ones Start sets for each id.
            _biaoti.spriteName = "logo_TT";

            // Car 1001 has no lock check, and its branch leaves _gold alone.
            _suo.transform.localScale = new Vector3(0, 0, 0);
            _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
            _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
            _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
            sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);

        }
        else if (_gameDataManager.gameData._id == 1002)
        {
            Car_2.transform.localPosition = new Vector3(0.28f, 0.28f, 1.05f);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);
            _biaoti.spriteName = "logo_baoshijie";
            // Written before the lock check, so it changes whatever Carlock_two holds; in Start
            // the same id writes it only while the flag is false.
            _gold.text = 60000.ToString();
            if (_gameDataManager.gameData.Carlock_two)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else if (_gameDataManager.gameData._id == 1003)
        {
            Car_3.transform.localPosition = new Vector3(0.6f, 0.19f, 1.05f);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);
            _biaoti.spriteName = "logo_hummer";
            _gold.text = 120000.ToString();
            if (_gameDataManager.gameData.Carlock_three)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else if (_gameDataManager.gameData._id == 1004)
        {
            Car_4.transform.localPosition = new Vector3(0.5f, 0.26f, 1.05f);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);
            _biaoti.spriteName = "logo_audiu";
            _gold.text = 180000.ToString();
            if (_gameDataManager.gameData.Carlock_four)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else if (_gameDataManager.gameData._id == 1005)
        {
            Car_5.transform.localPosition = new Vector3(0.4f, 0.221f, 1.05f);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            Car_6.transform.localPosition = new Vector3(0, 200, 0);
            _biaoti.spriteName = "logo_lanbo";
            _gold.text = 240000.ToString();
            if (_gameDataManager.gameData.Carlock_five)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else if (_gameDataManager.gameData._id == 1006)
        {
            Car_6.transform.localPosition = new Vector3(0.5f, 0.224f, 1.05f);
            Car_1.transform.localPosition = new Vector3(0, 200, 0);
            Car_2.transform.localPosition = new Vector3(0, 200, 0);
            Car_3.transform.localPosition = new Vector3(0, 200, 0);
            Car_4.transform.localPosition = new Vector3(0, 200, 0);
            Car_5.transform.localPosition = new Vector3(0, 200, 0);
            _biaoti.spriteName = "logo_falali";
            _gold.text = 300000.ToString();
            if (_gameDataManager.gameData.Carlock_six)
            {
                _suo.transform.localScale = new Vector3(0, 0, 0);
                _XuanzeGuanka.transform.localScale = new Vector3(1, 1, 1);
                _GoumaiCar.transform.localScale = new Vector3(0, 0, 0);
                _Gaizhuang_yes.transform.localScale = new Vector3(1, 1, 1);
                sprite_jinbigoumai.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                _suo.transform.localScale = new Vector3(1, 1, 1);
                _XuanzeGuanka.transform.localScale = new Vector3(0, 0, 0);
                _GoumaiCar.transform.localScale = new Vector3(1, 1, 1);
                _Gaizhuang_yes.transform.localScale = new Vector3(0, 0, 0);
                sprite_jinbigoumai.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }
    /// <summary>
    /// Invoked by name 0.2 seconds after each button press. For each bar, it sets the tween's from
    /// and to to the same x, the current _NowData value, with only z differing (0 at from, 1 at
    /// to). It then gives a 0.01-second duration and plays in reverse, so the x scale stays at the
    /// stored stat throughout.
    /// </summary>
    void OnInitAction()
    {
        Player _player = Player.GetInstance();
        // Both ends read the same field. By now SetShuXing has written the new car's value into
        // _NowData.
        float qdingjiasu = _player._NowData._jiasu;
        float hdjiasu = _player._NowData._jiasu;
        _tiao1Scale.from = new Vector3(qdingjiasu, 1, 0);
        _tiao1Scale.to = new Vector3(hdjiasu, 1, 1);
        _tiao1Scale.duration = 0.01f;
        // PlayReverse runs toward the from value, whose z is 0.
        _tiao1Scale.PlayReverse();

        float qdingMaxjiasu = _player._NowData._Maxjiasu;
        float hdMaxjiasu = _player._NowData._Maxjiasu;
        _tiao2Scale.from = new Vector3(qdingMaxjiasu, 1, 0);
        _tiao2Scale.to = new Vector3(hdMaxjiasu, 1, 1);
        _tiao2Scale.duration = 0.01f;
        _tiao2Scale.PlayReverse();

        float qdingdanqi = _player._NowData._danqi;
        float hddanqi = _player._NowData._danqi;
        _tiao3Scale.from = new Vector3(qdingdanqi, 1, 0);
        _tiao3Scale.to = new Vector3(hddanqi, 1, 1);
        _tiao3Scale.duration = 0.01f;
        _tiao3Scale.PlayReverse();

        float qdingdaodan = _player._NowData._daodan;
        float hddaodan = _player._NowData._daodan;
        _tiao4Scale.from = new Vector3(qdingdaodan, 1, 0);
        _tiao4Scale.to = new Vector3(hddaodan, 1, 1);
        _tiao4Scale.duration = 0.01f;
        _tiao4Scale.PlayReverse();
    }

    /// <summary>
    /// Animates the four bars to the stats of the car given by Player.Id and records them in
    /// _NowData. It snaps the bars to the stored values, computes new ones into a fresh CarData
    /// with Start's scaling, and starts 0.2-second tweens from old to new. Only then does it
    /// overwrite _NowData, so the old values are still available as each tween's start.
    /// </summary>
    void SetShuXing()
    {

        Player _player = Player.GetInstance();
        float Strnengjiasu = _player._NowData._jiasu;
        float Strnengmaxjiasu = _player._NowData._Maxjiasu;
        float Strnengdanqi = _player._NowData._danqi;
        float Strnengdadaodan = _player._NowData._daodan;
        // Snaps each bar to the stored value, so the tween below starts from the length the bar
        // shows now.
        _tiao1.transform.localScale = new Vector3(Strnengjiasu, 1, 1);
        _tiao2.transform.localScale = new Vector3(Strnengmaxjiasu, 1, 1);
        _tiao3.transform.localScale = new Vector3(Strnengdanqi, 1, 1);
        _tiao4.transform.localScale = new Vector3(Strnengdadaodan, 1, 1);
        // Fresh CarData to hold the new values. For an id outside 1001 to 1006, no case fills it,
        // and the tweens and _NowData then take whatever a new CarData holds.
        CarData _data;
        _data = new CarData();
        float daodantime = 0;
        float nJiasu = 0;
        float nMaxjiasu = 0;
        float nDanqiTime = 0;

        // Keyed on Player.Id, not gameData._id. Each case applies Start's scaling to its own
        // _CarN: nJiasu against 0.4, nMaxjiasu against 700 and nDanQiTime against 15, each clamped
        // at 1, and 1 minus nDaoDanTime, or 1 when that time is zero or less.
        switch (_player.Id)
        {
            case 1001:
                // Example: an nJiasu of 0.2 gives 0.5, the same value Start computes for this car.
                nJiasu = _player._Car1.nJiasu / 0.4f;
                if (nJiasu >= 1)
                {
                    _data._jiasu = 1;
                }
                else
                {
                    _data._jiasu = nJiasu;
                }

                nMaxjiasu = _player._Car1.nMaxjiasu / 700;
                if (nMaxjiasu >= 1)
                {
                    _data._Maxjiasu = 1;
                }
                else
                {
                    _data._Maxjiasu = nMaxjiasu;
                }

                nDanqiTime = _player._Car1.nDanQiTime / 15;
                if (nDanqiTime >= 1)
                {
                    _data._danqi = 1;
                }
                else
                {
                    _data._danqi = nDanqiTime;
                }

                daodantime = _player._Car1.nDaoDanTime;
                if (daodantime <= 0)
                {
                    _data._daodan = 1;
                }
                else
                {
                    _data._daodan = 1 - daodantime;
                }
                break;
            case 1002:
                nJiasu = _player._Car2.nJiasu / 0.4f;
                if (nJiasu >= 1)
                {
                    _data._jiasu = 1;
                }
                else
                {
                    _data._jiasu = nJiasu;
                }

                nMaxjiasu = _player._Car2.nMaxjiasu / 700;
                if (nMaxjiasu >= 1)
                {
                    _data._Maxjiasu = 1;
                }
                else
                {
                    _data._Maxjiasu = nMaxjiasu;
                }

                nDanqiTime = _player._Car2.nDanQiTime / 15;
                if (nDanqiTime >= 1)
                {
                    _data._danqi = 1;
                }
                else
                {
                    _data._danqi = nDanqiTime;
                }

                daodantime = _player._Car2.nDaoDanTime;
                if (daodantime <= 0)
                {
                    _data._daodan = 1;
                }
                else
                {
                    _data._daodan = 1 - daodantime;
                }
                break;
            case 1003:
                nJiasu = _player._Car3.nJiasu / 0.4f;
                if (nJiasu >= 1)
                {
                    _data._jiasu = 1;
                }
                else
                {
                    _data._jiasu = nJiasu;
                }

                nMaxjiasu = _player._Car3.nMaxjiasu / 700;
                if (nMaxjiasu >= 1)
                {
                    _data._Maxjiasu = 1;
                }
                else
                {
                    _data._Maxjiasu = nMaxjiasu;
                }

                nDanqiTime = _player._Car3.nDanQiTime / 15;
                if (nDanqiTime >= 1)
                {
                    _data._danqi = 1;
                }
                else
                {
                    _data._danqi = nDanqiTime;
                }

                daodantime = _player._Car3.nDaoDanTime;
                if (daodantime <= 0)
                {
                    _data._daodan = 1;
                }
                else
                {
                    _data._daodan = 1 - daodantime;
                }
                break;
            case 1004:
                nJiasu = _player._Car4.nJiasu / 0.4f;
                if (nJiasu >= 1)
                {
                    _data._jiasu = 1;
                }
                else
                {
                    _data._jiasu = nJiasu;
                }

                nMaxjiasu = _player._Car4.nMaxjiasu / 700;
                if (nMaxjiasu >= 1)
                {
                    _data._Maxjiasu = 1;
                }
                else
                {
                    _data._Maxjiasu = nMaxjiasu;
                }

                nDanqiTime = _player._Car4.nDanQiTime / 15;
                if (nDanqiTime >= 1)
                {
                    _data._danqi = 1;
                }
                else
                {
                    _data._danqi = nDanqiTime;
                }

                daodantime = _player._Car4.nDaoDanTime;
                if (daodantime <= 0)
                {
                    _data._daodan = 1;
                }
                else
                {
                    _data._daodan = 1 - daodantime;
                }
                break;
            case 1005:
                nJiasu = _player._Car5.nJiasu / 0.4f;
                if (nJiasu >= 1)
                {
                    _data._jiasu = 1;
                }
                else
                {
                    _data._jiasu = nJiasu;
                }

                nMaxjiasu = _player._Car5.nMaxjiasu / 700;
                if (nMaxjiasu >= 1)
                {
                    _data._Maxjiasu = 1;
                }
                else
                {
                    _data._Maxjiasu = nMaxjiasu;
                }

                nDanqiTime = _player._Car5.nDanQiTime / 15;
                if (nDanqiTime >= 1)
                {
                    _data._danqi = 1;
                }
                else
                {
                    _data._danqi = nDanqiTime;
                }

                daodantime = _player._Car5.nDaoDanTime;
                if (daodantime <= 0)
                {
                    _data._daodan = 1;
                }
                else
                {
                    _data._daodan = 1 - daodantime;
                }
                break;
            case 1006:
                nJiasu = _player._Car6.nJiasu / 0.4f;
                if (nJiasu >= 1)
                {
                    _data._jiasu = 1;
                }
                else
                {
                    _data._jiasu = nJiasu;
                }

                nMaxjiasu = _player._Car6.nMaxjiasu / 700;
                if (nMaxjiasu >= 1)
                {
                    _data._Maxjiasu = 1;
                }
                else
                {
                    _data._Maxjiasu = nMaxjiasu;
                }

                nDanqiTime = _player._Car6.nDanQiTime / 15;
                if (nDanqiTime >= 1)
                {
                    _data._danqi = 1;
                }
                else
                {
                    _data._danqi = nDanqiTime;
                }

                daodantime = _player._Car6.nDaoDanTime;
                if (daodantime <= 0)
                {
                    _data._daodan = 1;
                }
                else
                {
                    _data._daodan = 1 - daodantime;
                }
                break;
        }
        // from takes the old stored value and to the new one, so the bar grows or shrinks from the
        // previous car's length. The z of 0 at from and 1 at to makes z rise during the tween.
        float qdingjiasu = _player._NowData._jiasu;
        float hdjiasu = _data._jiasu;
        _tiao1Scale.from = new Vector3(qdingjiasu, 1, 0);
        _tiao1Scale.to = new Vector3(hdjiasu, 1, 1);
        // 0.2 seconds equals the Invoke delay in the button handlers, after which OnInitAction
        // re-aims these tweens.
        _tiao1Scale.duration = 0.2f;
        // PlayForward runs from the from value to the to value.
        _tiao1Scale.PlayForward();

        float qdingMaxjiasu = _player._NowData._Maxjiasu;
        float hdMaxjiasu = _data._Maxjiasu;
        _tiao2Scale.from = new Vector3(qdingMaxjiasu, 1, 0);
        _tiao2Scale.to = new Vector3(hdMaxjiasu, 1, 1);
        _tiao2Scale.duration = 0.2f;
        _tiao2Scale.PlayForward();


        float qdingdanqi = _player._NowData._danqi;
        float hddanqi = _data._danqi;
        _tiao3Scale.from = new Vector3(qdingdanqi, 1, 0);
        _tiao3Scale.to = new Vector3(hddanqi, 1, 1);
        _tiao3Scale.duration = 0.2f;
        _tiao3Scale.PlayForward();

        float qdingdaodan = _player._NowData._daodan;
        float hddaodan = _data._daodan;
        _tiao4Scale.from = new Vector3(qdingdaodan, 1, 0);
        _tiao4Scale.to = new Vector3(hddaodan, 1, 1);
        _tiao4Scale.duration = 0.2f;
        _tiao4Scale.PlayForward();


        // _NowData is overwritten only after every tween has read its start value. Moving these
        // lines above the tweens would make each from equal its to, and the bars would jump
        // instead of animating. _xingji is copied from the fresh CarData, which no case in this
        // method sets.
        _player._NowData._xingji = _data._xingji;
        _player._NowData._jiasu = _data._jiasu;
        _player._NowData._Maxjiasu = _data._Maxjiasu;
        _player._NowData._danqi = _data._danqi;
        _player._NowData._daodan = _data._daodan;

    }
}
