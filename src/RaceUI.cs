/*
 * Drives the in-race HUD. Each frame it first finds the player's car once; after that it feeds
 * steering input into the front wheels and the car's drift value, and refreshes the speed gauge,
 * the running race timer and the drift-distance popup. On the first visit to scene "1000", Start
 * launches a chain of guide-gift coroutines. Other code calls in to set the countdown, hints, gold
 * and position labels. ShowWin fills the result panel for both outcomes, and ShowLose forwards to
 * it. The nitrogen and missile counters stay current through SDUILogic notifications registered in
 * OnEnable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class RaceUI : MonoBehaviour, ISDUILogic
{
    public UISlider _uiSteer;
    public Transform _steerSprite;
    public Transform _steerCenter;
    public UILabel _uiSpeed;
    public UILabel _uiHint;
    protected bool _isSteering;
    protected float _currentSteerValue;
    protected float _steerRadius;
    protected float _steerControl;
    protected Car _car;
    protected CarWheel _wheelFL;
    protected CarWheel _wheelFR;
    protected CarControl _carControl;

    public Texture _steerImg;
    public Vector2 _steerSize;
    protected Vector2 _steerPos;
    public UISprite _speedProgress;

    // end game.
    public UIPanel _winPanel;
    public UIPanel _losePanel;

    public UILabel _minuteLabel; //时间
    public UILabel _secondLabel;
    public UILabel _millisecondLabel;

    /// <summary>
    /// Grows in ApplyUITime only while TrackManager reports the race as started, so time before the
    /// start is never counted.
    /// </summary>
    private float _runTime;                                //实际游戏时间
    public UILabel _minuteLabel_runTime;
    public UILabel _secondLabel_runTime;
    public UILabel _millisecondLabel_runTime;

    public UILabel _missleCountLabel;                   //Missile使用数

    public UILabel _no2CountLabel;                           //No2使用数

    public UILabel _goldLabel;                              //获得金币数

    public UILabel _rewardGoldLabel;                        //奖励金币数

    public UILabel _totalGoldLabel1;                         //总金币数

    public UILabel _DriftLabel;                             //飘逸距离

    public UILabel _BarricadeLabel;                         //路障碰撞 数

    public UILabel _totalGoldLabel;                         //总金币数
    /// <summary>
    /// Running sum kept by AddGold; it starts at zero for each instance of this component.
    /// </summary>
    private int _totalGold;                                 //总金币数

    public UILabel _no;

    public UILabel _totalNum;
    public UILabel _playerRanking;  //玩家排名

    //胜负界面
    public UISprite _star;
    public UISprite _cup;
    public UISprite _result;
    public float _gravitySensitive;                          //重力感应灵敏度
    [HideInInspector]
    public bool _IsGravitySensor
    {
        get;
        set;
    }

    //飘逸距离显示界面
    public UISprite _driftSprite;                          //飘逸距离显示界面
    public UILabel _driftDistance;                          //飘逸距离
    /// <summary>
    /// Looked up once in Start. ApplyUIDrift reads it every frame after the car is found, so the
    /// scene needs a RaceCount.
    /// </summary>
    private RaceCount _raceCount;

    /// <summary>
    /// Starts blank. CountDown shows an "Lsgo_N" sprite on it, and the sprite is disabled one
    /// second after the count reaches 1.
    /// </summary>
    public UISprite _startNumber;                           // call 321

    void Awake()
    {
        // These labels are found by child path in Awake, which overrides any Inspector value. This
        // lets UpdateUI write to them even when a notification comes before Start.
        _no2CountLabel = transform.FindChild("Button_No2/Label_Num").GetComponent<UILabel>();
        _missleCountLabel = transform.FindChild("Button_Socket/Label_Num").GetComponent<UILabel>();
    }

    void Start()
    {
        // The guide and its gift chain run only when the player's _found flag is false and the
        // loaded scene is "1000".
        if (!Player.GetInstance()._found && Application.loadedLevelName == "1000")
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "guide", "1");
            SingletonNoMono<SystemCaller>.Instance.StartGuide();

            StartCoroutine(ShowGuideGift());
        }

        _IsGravitySensor = true;
        _isSteering = true;
        _currentSteerValue = 0;
        _steerRadius = 520;
        _steerControl = 20;
        // Clears the countdown sprite so no digit shows before the first CountDown call.
        _startNumber.spriteName = string.Empty;
        // The total number of cars, shown next to the player's position, comes from TrackManager.
        _totalNum.text = TrackManager.GetInstance().GetCarNumbers().ToString();

        _raceCount = FindObjectOfType<RaceCount>();
    }
#region StartDrop
    /// <summary>
    /// Shows the Android tip and waits one second. If DropC_Function returns 1, it offers gift 202
    /// and starts ShowDropD from that gift's callback. Otherwise, if Random_Act is 1, it offers the
    /// player's random package and sets Random_Act to 2 so the package is offered only once. It
    /// then sets DropC_Act to 1.
    /// </summary>
    IEnumerator ShowGuideGift()
    {
        SingletonNoMono<SystemCaller>.Instance.ShowAndroidTip();
        yield return new WaitForSeconds(1f);
        if (SingletonNoMono<SystemCaller>.Instance.DropC_Function() == 1)
        {
            UIManager.Instance.GiftClickSingle(202, delegate(bool flag)
            {
                StartCoroutine(ShowDropD());
            });
        }
        else
        {
            Player player = Player.GetInstance();
            if (player.Random_Act == 1)
            {
                UIManager.Instance.GiftClickSingle(player.Random_PackageID, null);
                player.Random_Act = 2;
            }

            player.DropC_Act = 1;
        }
    }

    /// <summary>
    /// Waits 0.1 s. If DropD_Function returns 1, it offers gift 204 and opens OfficialPanel from
    /// that gift's callback; otherwise it calls OfficialPanel directly.
    /// </summary>
    IEnumerator ShowDropD()
    {
        yield return new WaitForSeconds(0.1f);
        if (SingletonNoMono<SystemCaller>.Instance.DropD_Function() == 1)
        {
            UIManager.Instance.GiftClickSingle(204, delegate(bool flag)
            {
                OfficialPanel();
            });
        }
        else
        {
            OfficialPanel();
        }
    }

    /// <summary>
    /// Only the lowest bit of OfficialAccount_Control counts: a return of 3 gives 1, and 2 gives 0.
    /// The panel opens only when that bit is set and WeChatGift is still 0. A panel that
    /// CreateUIManagerPanel fails to create is skipped.
    /// </summary>
    void OfficialPanel()
    {
        //判断公众号礼包是否领取
        int num = SingletonNoMono<SystemCaller>.Instance.OfficialAccount_Control() & 1;
        if (num == 1 && Player.GetInstance().WeChatGift == 0)
        {
            XCOfficialPanel panel = UIManager.Instance.CreateUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
            if (panel != null)
            {
                panel.Show();
            }
        }
    }

#endregion

#region Wheel
    /// <summary>
    /// Maps a slider value in 0..1 to the range +0.5..-0.5 with the direction reversed: 0 gives
    /// 0.5, 0.5 gives 0, and 1 gives -0.5.
    /// </summary>
    float GetRealSliderValue(float TargetValue)
    {
        return (1f - TargetValue - 0.5f);
    }

    public void OnHoldSteer()
    {
        _isSteering = true;
    }

    public void OnSteering()
    {
        // Stores the centred slider value; OnReleaseSteer sets it back to zero.
        _currentSteerValue = GetRealSliderValue(_uiSteer.value);
    }

    public void OnReleaseSteer()
    {
        _isSteering = false;
        _currentSteerValue = 0;
    }
#endregion

#region Car
    void FindTarget()
    {
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        _car = car.GetComponent<Car>();
        _wheelFL = _car._wheelFL.GetComponent<CarWheel>();
        _wheelFR = _car._wheelFR.GetComponent<CarWheel>();
        _carControl = car.GetComponent<CarControl>();
    }
#endregion

    void Update()
    {
        // Until a car is found, the frame does nothing but look for it; HUD updates begin on the
        // next frame.
        if(!_car)
        {
            FindTarget();
            return;
        }

        ApplyUISteer();
        ApplyUISpeed();
        ApplyUITime();
        ApplyUIDrift();
    }

    //实时显示游戏时间
    void ApplyUITime()
    {
        if (!TrackManager.GetInstance()._IsStarted)
        {
            return;
        }
        // Example: a _runTime of 125.4 shows 2 minutes and 5 seconds; 5.4 * 1000 = 5400, and 5400
        // mod 1000 gives 400 ms. The labels are not zero-padded, so 5 ms shows as "5".
        _runTime += Time.deltaTime;
        _minuteLabel_runTime.text = ((int)(_runTime / 60)).ToString();
        _secondLabel_runTime.text = ((int)(_runTime % 60)).ToString();
        _millisecondLabel_runTime.text = (((int)(((_runTime % 60) * 1000)) % 1000)).ToString();
    }


    //实时显示飘逸界面
    void ApplyUIDrift()
    {
        float tempDistance = _raceCount.getCurDriftDist();

        // The popup appears only above 0.1 and shows the distance truncated, so 0.5 shows as "0".
        if (tempDistance > 0.1f)
        {
            _driftSprite.gameObject.SetActive(true);
            _driftDistance.text = ((int)tempDistance).ToString();
        }
        else
        {
            _driftSprite.gameObject.SetActive(false);
        }
    }

    //实时显示方向盘
    void ApplyUISteer()
    {
        // On Android, the wheel angle and drift value are set directly from tilt every frame: an
        // acceleration.x of 0.2 with _gravitySensitive at 50 gives 10. On other platforms they add
        // up pointer motion while the primary button is held and snap back to zero when it is
        // released.
        if (Application.platform == RuntimePlatform.Android)
        {
            _wheelFL._currentWheelAngle = Input.acceleration.x * _gravitySensitive;
            _wheelFR._currentWheelAngle = Input.acceleration.x * _gravitySensitive;
            _car._driftValue = Input.acceleration.x * _gravitySensitive;
        }
        else
        {
            float currentInput = 0f;
            if (Input.GetMouseButton(0))
            {
                // When any touch is present, its delta is used in place of the mouse axis.
                if (Input.touchCount > 0)
                {
                    currentInput = (Input.GetTouch(0).deltaPosition.x);
                }
                else
                {
                    currentInput = Input.GetAxis("Mouse X");
                }
                // Both front wheels and the drift value get the same increment, so they stay
                // equal.
                _wheelFL._currentWheelAngle += currentInput * _steerSensitive;
                _wheelFR._currentWheelAngle += currentInput * _steerSensitive;
                _car._driftValue += currentInput * _steerSensitive;
            }
            else
            {

                _wheelFL._currentWheelAngle = 0;
                _wheelFR._currentWheelAngle = 0;
                _car._driftValue = 0;
            }
        }
    }

    /// <summary>
    /// Scales per-frame touch or mouse motion on the non-Android path; _gravitySensitive does the
    /// same job for tilt.
    /// </summary>
    public float _steerSensitive;
    //实时显示速度
    void ApplyUISpeed()
    {
        // The fill is the speed fraction clamped to 0..1. The label shows the speed times 5,
        // truncated, so 31.9 shows as 159.
        _speedProgress.fillAmount = Mathf.Clamp(_car._currentSpeed / _car._maxSpeed, 0f, 1f);
        _uiSpeed.text = ((int)(_car._currentSpeed * 5f)).ToString();
    }

    /// <summary>
    /// Resets both tweens to their start, so a new hint replays the scale pop and the fade even if
    /// the last one is still playing. duration_ sets only the fade's length.
    /// </summary>
    public void OnHint(string hint_, int size_ = 32, float duration_ = 2f)
    {
        _uiHint.fontSize = size_;
        _uiHint.text = hint_;
        _uiHint.GetComponent<TweenScale>().ResetToBeginning();
        _uiHint.GetComponent<TweenScale>().PlayForward();
        _uiHint.GetComponent<TweenAlpha>().ResetToBeginning();
        _uiHint.GetComponent<TweenAlpha>().duration = duration_;
        _uiHint.GetComponent<TweenAlpha>().PlayForward();
    }

    public void ShowWin(float time_, int useMissileCount_, int useNo2Count_, float driftDistanceCount_, float barricadeCount_, int getGoldCount_, int rewardGoldCount_, int totalGoldCount_, int starLevel_, int playerRanking_)
    {
        // Uses the same time split as the live timer: 125.4 s shows as 2, 5 and 400.
        _minuteLabel.text = ((int)(time_ / 60)).ToString();
        _secondLabel.text = ((int)(time_ % 60)).ToString();
        _millisecondLabel.text = (((int)(((time_ % 60) * 1000)) % 1000)).ToString();
        _goldLabel.text = getGoldCount_.ToString();
        _rewardGoldLabel.text = rewardGoldCount_.ToString();
        _totalGoldLabel1.text = totalGoldCount_.ToString();
        _DriftLabel.text = ((int)driftDistanceCount_).ToString();
        _BarricadeLabel.text = barricadeCount_.ToString();

        // Turns on the first starLevel_ children under _star, so starLevel_ must not exceed that
        // child count.
        for (int i = 0; i < starLevel_; i++)
        {
            _star.transform.GetChild(i).gameObject.SetActive(true);
        }

        // Zero stars counts as a failure. In LeiXing mode 0 the failure is reported to
        // SystemCaller with the level id, and the cup shows the failure frame.
        if (starLevel_ > 0)
        {
            _cup.spriteName = "no1";
        }
        else
        {
            if (Player.GetInstance().GetLeiXing() == 0)
            {
                SingletonNoMono<SystemCaller>.Instance.FailLevel(Player.GetInstance().curLevelID.ToString());
            }
            _cup.spriteName = "dikuang_shibai";
        }

        _playerRanking.text = "第 " + playerRanking_.ToString() + " 名";

        // The same panel is used for wins and losses; only the star, cup and gift parts differ.
        _winPanel.gameObject.SetActive(true);
        // Only a race won with stars reports the level finished and offers its award gifts.
        if (starLevel_ > 0)
        {
            StartCoroutine(ShowWinGift());
        }

        // The closing ranking is shown on every call. LeiXing 1 also shows Honor and stores the
        // ranking, and LeiXing 2 stores the race time.
        GetComponent<ClosingRankingUI>().Show();

        if (Player.GetInstance().GetLeiXing() == 1)
        {
            GetComponent<Honor>().Show();
            Player.GetInstance().SetRongYu(playerRanking_);
        }
        else if (Player.GetInstance().GetLeiXing() == 2)
        {
            Player.GetInstance().SetPHB_Player_Time(time_);
        }

    }

    #region ShowLastDrop
    /// <summary>
    /// Runs for a result with stars. It sets isVictory_flag, waits one second, then offers
    /// the level's award gifts.
    /// </summary>
    IEnumerator ShowWinGift()
    {
        // FinishLevel is reported only in LeiXing mode 0, matching the FailLevel report in
        // ShowWin.
        if (Player.GetInstance().GetLeiXing() == 0)
        {
            Debug.Log("正常");
            SingletonNoMono<SystemCaller>.Instance.FinishLevel(Player.GetInstance().curLevelID.ToString());
        }
        Debug.LogError("胜利界面 curLevel=" + Player.GetInstance().curLevelID);
        Player.GetInstance().isVictory_flag = true;
        yield return new WaitForSeconds(1.0f);
        List<int> giftList = new List<int>();
        	// A level id of 0 is looked up as level 1.
        	int levelId = Player.GetInstance().curLevelID;
		if(levelId == 0)
		{
			levelId = 1;
		}
		// Only the keys of getAward become gift ids; the values are not used here.
		foreach(KeyValuePair<int, int> tempKey in ConfigDataT<LevelPassData>.dataMap[levelId].getAward){
			giftList.Add(tempKey.Key);
		}		

        // When the gift list finishes, DropDWin runs and offers gift 208 if DropD_Function returns
        // 1.
        UIManager.Instance.GiftClickList(giftList, delegate(bool flag)
        {
            StartCoroutine(DropDWin());
        }, 0);
    }
    IEnumerator DropDWin()
    {
        yield return new WaitForSeconds(0.1f);
        if (SingletonNoMono<SystemCaller>.Instance.DropD_Function() == 1)
        {
            UIManager.Instance.GiftClick(208);
        }
    }
    #endregion
    /// <summary>
    /// Same display as a win, because ShowWin itself branches on starLevel_; a loss takes the
    /// failure path only when 0 stars is passed.
    /// </summary>
    public void ShowLose(float time_, int useMissileCount_, int useNo2Count_, float driftDistanceCount_, float barricadeCount_, int getGoldCount_, int rewardGoldCount_, int totalGoldCount_, int starLevel_, int playerRanking_)
    {
        ShowWin(time_, useMissileCount_, useNo2Count_, driftDistanceCount_, barricadeCount_, getGoldCount_, rewardGoldCount_, totalGoldCount_, starLevel_, playerRanking_);
    }

    public void ShowNo(int no_)
    {
        // _no is optional; when it is not set, the call does nothing.
        if (_no)
        {
            _no.text = no_.ToString();
        }
    }

    public void AddGold(int num_)
    {
        _totalGold += num_;
        _totalGoldLabel.text = _totalGold.ToString();
    }

    /// <summary>
    /// Shows "Lsgo_" followed by the number, so 3 gives "Lsgo_3". Only the call with 1 schedules
    /// CountDownOver, which hides the sprite one second later.
    /// </summary>
    public void CountDown(int num_)
    {
        _startNumber.spriteName = "Lsgo_" + num_.ToString();
        if (num_ == 1)
        {
            Invoke("CountDownOver", 1);
        }
    }

    void CountDownOver()
    {
        _startNumber.enabled = false;
    }

    /// <summary>
    /// Registration pairs with UnregisterNotify in OnDestroy; while registered, SDUILogic calls
    /// UpdateUI.
    /// </summary>
    void OnEnable()
    {
        SDUILogic.Instance.RegisterNotify(this);
    }

    void OnDestroy()
    {
        SDUILogic.Instance.UnregisterNotify(this);
    }

    #region ISDUILogic implementation
    /// <summary>
    /// Writes the player's nitrogen and missile stock into the labels found in Awake.
    /// </summary>
    public void UpdateUI(Player player)
    {
        _no2CountLabel.text = player._Nitrogen.ToString();
        _missleCountLabel.text = player._Missile.ToString();
    }
    #endregion
}
