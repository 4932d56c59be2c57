/*
 * Drives the lower-left HUD panel: the day counter under child 0, weather icons under child 1,
 * temperature under child 2, the clock under child 3 and a zone text feed under child 4. Start
 * fills the day, weather and clock once. After that, outside code must call the Set methods
 * whenever the matching game value changes, and SetData3 is not called from Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownLeftUiManager : MonoBehaviour 
{



    void Start()
    {
        SetData1();
        SetData2();
        SetData4();
    }

    void Update()
    {

    }


    public void SetData1()
    {
        transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ""+GameTimer.instance.playDay;
    }

    /// <summary>
    /// Hides every icon first so only one stays visible, then enables the icon for the current
    /// weather. Sunny and partly cloudy have separate day (hours 6 to 19) and night icons, and the
    /// other kinds use one icon each. A weather value not listed leaves all icons hidden.
    /// </summary>
    public void SetData2()
    {
        foreach(Transform child in transform.GetChild(1).transform)
        {
            child.gameObject.SetActive(false);
        }
        switch(GameData.instance.stateData.weather)
        {
            case WEATHER.SUNNY:
                if(GameTimer.instance.playHour >= 6 && GameTimer.instance.playHour < 20)
                {
                    transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
                }
                break;
            case WEATHER.PARTLYCLOUDY:
                if(GameTimer.instance.playHour >= 6 && GameTimer.instance.playHour < 20)
                {
                    transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
                }
                else
                {
                    transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
                }
                break;
            case WEATHER.CLOUDY:
                transform.GetChild(1).GetChild(4).gameObject.SetActive(true);
                break;
            case WEATHER.RAIN:
                transform.GetChild(1).GetChild(5).gameObject.SetActive(true);
                break;
            case WEATHER.STORM:
                transform.GetChild(1).GetChild(6).gameObject.SetActive(true);
                break;
            case WEATHER.WINDY:
                transform.GetChild(1).GetChild(7).gameObject.SetActive(true);
                break;
            case WEATHER.SNOW:
                transform.GetChild(1).GetChild(8).gameObject.SetActive(true);
                break;
            case WEATHER.FOG:
                transform.GetChild(1).GetChild(9).gameObject.SetActive(true);
                break;
        }
    }

    public void SetData3()
    {
        // The int cast truncates toward zero, so 23.8 shows as 23 and -1.5 as -1.
        transform.GetChild(2).GetChild(0).GetComponent<Text>().text = ""+(int)GameData.instance.stateData.temperature;
    }

    public void SetData4()
    {
        int _hour = GameTimer.instance.playHour;
        int _minute = GameTimer.instance.playMinute;
        // D2 pads to two digits, so hour 7 and minute 5 read 07:05.
        transform.GetChild(3).GetChild(0).GetComponent<Text>().text = ""+_hour.ToString("D2")+":"+_minute.ToString("D2");
    }

    public void AddSearchText(string _text)
    {   
        transform.GetChild(4).GetComponent<ZoneTextController>().AddString(_text);
    }



}
