/*
 * Runs a spin-to-win reward panel. Enabling the panel scales the wheel in. Pressing Go plays a
 * rewarded video ad if one is ready, and the wheel starts turning at maxSpeed one second later.
 * Update turns the wheel by _speed every frame. Repeated _slowDown calls lower the speed until it
 * falls below 30, then two timed steps bring it to a stop. The final angle picks one of eight
 * 45-degree sectors, which sets the reward and its icon. The wheel then shrinks, the reward box
 * appears and the panel closes itself. The static canClose flag blocks closing while the wheel is
 * spinning.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LuckyWheelUI : MonoBehaviour
{
    public GameObject wheel;
    public Button goButton;
    public GameObject pointObject;
    public Image[] boxes;
    public Image rewardIcon;
    public GameObject rewardBox;
    public Text rewardNumTxt;
    public AudioSource runWheelSound;
    public AudioSource stopWheelSound;
    public Text infoTxt;

    float _speed = 0;
    bool _isRotate = false;

    /// <summary>
    /// Because it is static, every instance shares it. It is cleared when a spin starts and set
    /// again only by showRewardBox.
    /// </summary>
    public static bool canClose = true;

    public float maxSpeed = 150;

    void Start () {
    }

    void OnEnable() {
        goButton.interactable = true;
        // Each enable resets these to 0.1 so the showWheel tweens grow them back to full size over
        // 0.3 s.
        Vector3 _zeroScale = new Vector3(.1f,.1f,.1f);
        wheel.transform.localScale = _zeroScale;
        pointObject.transform.localScale = _zeroScale;
        goButton.gameObject.transform.localScale = _zeroScale;

        showWheel();

        rewardBox.SetActive(false);

        setStatus(string.Empty);
    }

    public void setStatus(string s) {
        infoTxt.text = s;
    }

    void _playSoundRun() {
        if (SoundManager.instance.isSoundOn()) {
            runWheelSound.Play();
        }
    }

    void _playSoundStop() {
        if (SoundManager.instance.isSoundOn()) {
            // The looping run sound is stopped only inside the sound-on check.
            runWheelSound.Stop();

            stopWheelSound.Play();
        }
    }

    void hideWheel() {
        goButton.interactable = false;
        float _time = 0.3f;
        wheel.transform.DOScale(0, _time);
        pointObject.transform.DOScale(0,_time);
        goButton.gameObject.transform.DOScale(0, _time);
    }

    void showWheel() {
        float _time = 0.3f;
        wheel.transform.DOScale(1, _time);
        pointObject.transform.DOScale(1, _time);
        goButton.gameObject.transform.DOScale(1, _time);
    }

    void showRewardBox() {
        rewardBox.SetActive(true);
        Vector3 _zeroScale = new Vector3(.1f, .1f, .1f);
        rewardBox.transform.localScale = _zeroScale;
        rewardBox.transform.DOScale(1, .4f);

        SoundManager.instance.playCatchedDiamond();

        canClose = true;
    }

    public void ClickGo() {
        //Show video ads
        if (AdsManager.isVideoReady()) {
            AdsManager.showRewardVideoAds();

            // The spin starts one second after the ad is requested. The code does not check the
            // ad's result.
            Invoke("_delayToGo", 1f);
        } else {
            if (!Config.isConnectedInternet()) {
                setStatus("Network not found! Please connect to internet!");
            } else {
                setStatus("Rewarded Video Ads is not available!");
            }

            SoundManager.instance.playLand();
        }
    }

    void _delayToGo() {
        _isRotate = true;
        _speed = maxSpeed;

        canClose = false;
        goButton.interactable = false;
        // The first _slowDown call comes after 2 to 4 s, and later calls come every 1.5 s.
        InvokeRepeating("_slowDown", Random.Range(2f, 4f), 1.5f);

        _playSoundRun();
    }

    public void ClickCloseMe() {
        if (!canClose)
            return;

        SoundManager.instance.playTouch();
        gameObject.SetActive(false);
    }

    void _slowDown() {
        // Each call cuts 15 to 30. From the default 150, the speed falls below 30 after 5 to 9
        // calls. Four cuts of 30 leave exactly 30, which does not stop the wheel.
        _speed -= Random.Range(15f, 30f);

        if (_speed < 30) {
            CancelInvoke("_slowDown");

            _stopRotation();
        }
    }

    void Update () {
        if (_isRotate) {
            // A negative z step turns the wheel clockwise at _speed degrees per second, whatever
            // the frame rate.
            wheel.transform.Rotate(0,0,-1 * _speed * Time.deltaTime);
        }
    }

    void _stopRotation() {
        // The speed is overwritten with 20 and then 10, one second apart. This gives the same
        // two-step coast however far below 30 the last _slowDown left it.
        _speed = 20;

        Invoke("_slowDown5",1f);

        _playSoundStop();
    }

    void _slowDown5() {
        _speed = 10;
        Invoke("_stopAndReward", 1f);
    }

    void _stopAndReward() {
        _speed = 0;
        _isRotate = false;
        // Go stays off until OnEnable, so no second spin starts before the screen closes.
        goButton.interactable = false;

        //Get angle of z
        float _z = wheel.transform.rotation.eulerAngles.z;

        int _gIndex = _getGiftBoxFromAngle(_z);

        //Show reward
        rewardIcon.sprite = boxes[_gIndex].sprite;

        _setupRewardGift(_gIndex);

        // canClose becomes true at 1.2 s, when the reward box shows, so the automatic close at 3.5
        // s is not blocked.
        Invoke("hideWheel",1f);
        Invoke("showRewardBox",1.2f);

        Invoke("ClickCloseMe", 3.5f);
    }

    void _setupRewardGift(int _gIndex) {
        // Each index must match the order of the boxes sprites. Any other index changes neither
        // the text nor the rewards.
        switch(_gIndex) {
            case 0: rewardNumTxt.text = "200";
                Config.addCoin(200);
                break;

            case 1: rewardNumTxt.text = "2";
                WeaponManager.instance.addRockAmount(0, 2);
                break;

            case 2: rewardNumTxt.text = "2";
                WeaponManager.instance.addRockAmount(1, 2);
                break;

            case 3: rewardNumTxt.text = "300";
                Config.addCoin(300);
                break;

            case 4: rewardNumTxt.text = "2";
                WeaponManager.instance.addRockAmount(2, 2);
                break;

            case 5: rewardNumTxt.text = "1";
                Config.addGems(1);
                break;

            case 6: rewardNumTxt.text = "1";
                WeaponManager.instance.addRockAmount(3, 1);
                break;

            case 7: rewardNumTxt.text = "1";
                WeaponManager.instance.addRockAmount(2, 1);
                break;

        }
    }

    int _getGiftBoxFromAngle(float _angle) {
        // eulerAngles.z lies in [0, 360), so _fixAngle lies in (0, 360]. Both ends, up to 22.5 and
        // above 337.5, map to 0. For example, z = 300 gives 60, which is index 1, and z = 0 gives
        // 360, which is index 0.
        float _fixAngle = 360 - _angle;

        int result = 0;

        if (_fixAngle <= 22.5f)
            result = 0;
        else if (_fixAngle <= 67.5f)
            result = 1;
        else if (_fixAngle <= 112.5f)
            result = 2;
        else if (_fixAngle <= 157.5f)
            result = 3;
        else if (_fixAngle <= 202.5f)
            result = 4;
        else if (_fixAngle <= 247.5f)
            result = 5;
        else if (_fixAngle <= 292.5f)
            result = 6;
        else if (_fixAngle <= 337.5f)
            result = 7;
        else
            result = 0;

        return result;
    }
}
