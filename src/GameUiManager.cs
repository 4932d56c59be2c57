/*
 * Routes HUD requests to the panels under this object by child index. Child 0 holds the weather
 * controller and the darkness overlay, child 1 the top-left status bars, child 2 the top-right
 * panel with the bag icon, child 3 the lower-left info panel and child 4 the trap slots. Other
 * code calls this one object, which forwards each call to the matching component, so reordering
 * these children changes where every call lands. It also turns the zone title panel and the
 * inventory on and off for a search, and tints the overlay by the clock whenever the time display
 * is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameUiManager : MonoBehaviour 
{
    public InvenController invenController;
    public GameObject textZone;

    void Start()
    {
       SetData1();
       SetData4();
    }

    public void OpenSearchUi(int _trapCount, int _trapState1, int _trapState2)
    {
        // 수색 장소에 대한 텍스트를 출력하기 위한 이벤트를 게임오브젝트에게 부여함
        textZone.SetActive(true);
        // Zone titles live in text table 5 at index playerLocal - 1, so location value 1 reads
        // entry 0.
        string _title = XmlManager.instance.GetLocalizingText(5, (int)GameData.instance.stateData.playerLocal-1);
        textZone.GetComponent<ZoneTextController>().SetTitle(_title);
        textZone.GetComponent<ZoneTextController>().ResetString();
        // The trap slots and the inventory are opened after the zone text is reset, and the trap
        // count and the two trap indices are passed straight through.
        transform.GetChild(4).GetComponent<DownRightUiManager>().OpenSearchUi(_trapCount, _trapState1, _trapState2);
        invenController.OpenSearchUi();
    }

    public void CloseSearchUi()
    {
        // 수색 장소에 대한 텍스트를 사라지게 하기 위한 이벤트를 게임오브젝트에게 부여함
        textZone.GetComponent<ZoneTextController>().ResetString();
        textZone.SetActive(false);
        // The first two trap slots are hidden here, and DownRightUiManager.CloseSearchUi then
        // hides every slot.
        transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
        transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
        transform.GetChild(4).GetComponent<DownRightUiManager>().CloseSearchUi();
        invenController.CloseSearchUi();
    }

    public void SetMental()
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().SetMental();
    }

    public void AddMental(int num)
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().AddMental(num);
    }
    public void MinusMental(int num)
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().MinusMental(num);
    }

    public void SetHunger()
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().SetHunger();
    }

    public void AddHunger(int num)
    {
       transform.GetChild(1).GetComponent<TopLeftUiManager>().AddHunger(num);
    }

    public void MinusHunger(int num)
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().MinusHunger(num);
    }

    public void SetStamina()
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().SetStamina();
    }

    public void AddStamina(int num)
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().AddStamina(num);
    }

    public void MinusStamina(int num)
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().MinusStamina(num);
    }

    public void SetLife()
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().SetLife();
    }
    
    public void AddLife(int num)
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().AddLife(num);
    }
    
    public void MinusLife(int num)
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().MinusLife(num);
    }
    
    public void SetData1()
    {
        transform.GetChild(3).GetComponent<DownLeftUiManager>().SetData1();
    }

    public void SetData4()
    {
        transform.GetChild(3).GetComponent<DownLeftUiManager>().SetData4();
        // Each clock update also recomputes the darkness overlay.
        SetDark();
    }

    private void SetDark()
    {
        // Minutes since midnight set the darkness from 0 to 100. It is full until 310, fades out
        // by one per minute until 410, is zero until 1150, fades in until 1250 and is full after
        // that.
        int _time = GameTimer.instance.playHour*60+GameTimer.instance.playMinute;
        int _dark = 0;
        if(_time <= 310)
        {
            _dark = 100;
        }
        else if(_time > 310 && _time < 410)
        {
            _dark = 100-(_time - 310);
        }
        else if(_time <= 1150)
        {
            _dark = 0;
        }
        else if(_time > 1150 && _time < 1250)
        {
            _dark = _time - 1150;
        }
        else
        {
            _dark = 100;
        }

        Color _color = transform.GetChild(0).GetChild(0).GetComponent<Image>().color;
        // Darkness 100 becomes alpha 150/255 (about 0.59); at minute 360 the darkness is 100 - 50
        // = 50, giving alpha 75/255.
        _color.a = _dark*1.5f/255;
        transform.GetChild(0).GetChild(0).GetComponent<Image>().color = _color;
    }



    public void ShowBagAnimation()
    {
        transform.GetChild(2).GetComponent<TopRightUiManager>().ShowBagAnimation();
    }

    public void AddTrap()
    {
        transform.GetChild(4).GetComponent<DownRightUiManager>().AddTrap();
    }

    public void SetWeather()
    {
        transform.GetChild(0).GetComponent<WeatherController>().SetWeather();
    }

    public void SetTemperature()
    {
        transform.GetChild(0).GetComponent<WeatherController>().SetTemperature();
    }

    public void AddSearchText( string _text)
    {
        transform.GetChild(3).GetComponent<DownLeftUiManager>().AddSearchText(_text);
    }

    public void SetMaxStamina(int _maxStamina)
    {
        transform.GetChild(1).GetComponent<TopLeftUiManager>().SetMaxStamina(_maxStamina);
    }

    public Vector3 GetBagIconPosition()
    {
        // Returns the world position of the bag icon, which is child 2 of the top-right panel.
        return transform.GetChild(2).GetChild(2).transform.position;
    }

}
