/*
 * Rolls a new in-game weather every few calls and derives the temperature from it, writing both
 * into GameData's state and refreshing the lower-left UI. SetWeather picks a seasonal slot from
 * the play day, then draws one random number that decides both between pleasant and unpleasant
 * weather and the specific type, and shows the matching child effect object. SetTemperature reads
 * the stored weather, so calling it after SetWeather makes the new weather count. It also adds or
 * removes the chill and heat debuffs.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeatherController : MonoBehaviour
{

    WEATHER nextWeather;
    /// <summary>
    /// Number of remaining SetWeather calls that keep the current weather; it starts at zero, so
    /// the first call rolls.
    /// </summary>
    int weatherInterval;
    public DownLeftUiManager dlUiManager;

    /// <summary>
    /// Offsets added to the temperature for sunny, rain or storm, and snow weather; any other
    /// weather adds nothing.
    /// </summary>
    float sunnyTemperature = 5f, rainTemperature = -3f, snowTemperature = -5f;

    //일
    float[] dayTemperature = { -2.4f, 0.4f, 5.7f, 12.5f, 17.8f, 22.2f, 24.9f, 25.7f, 21.2f, 14.8f, 7.2f, 0.4f };
    //시간
    float[] timeTemperature = { -4f, -4f, -4f, -5f, -5f, -5f, -6f, -4f, -2f, 0f, 2f, 4f, 5f, 6f, 6f, 7f, 4f, 1f, -1f, -1f, -1f, -2f, -2f, -3f };

    void Start()
    {
    }

    public void SetWeather()
    {
        // The countdown runs before the ufoTime check, so calls made during a ufo still use up the
        // interval.
        if (weatherInterval > 0)
        {
            weatherInterval--;
            return;
        }

        // While ufoTime is positive the weather is left as is and the interval stays at zero, so
        // each later call tries again.
        if (GameData.instance.stateData.ufoTime > 0)
            return;

        int rand = Random.Range(0, 100);
        // Every 15 play days move one slot, and the pattern repeats every 180 days; for example,
        // playDay 0 gives 45/15 = 3, and playDay 100 gives 145/15 = 9.
        int month = ((GameTimer.instance.playDay + 45) / 15) % 12;

        // The same rand also chooses within each branch, so sub-thresholds are on the 0 to 99
        // scale: below 70 gives pleasant weather, 70 and up unpleasant.
        if (rand < 70)//싫지않은 날씨
        {
            switch (month)
            {
                case 2:
                case 3:
                case 4:
                    // rand 0 to 22 gives rain, 23 to 45 cloudy, and 46 to 69 fog.
                    if (rand < 23)
                        GameData.instance.stateData.weather = WEATHER.RAIN;
                    else if (rand < 46)
                        GameData.instance.stateData.weather = WEATHER.CLOUDY;
                    else
                        GameData.instance.stateData.weather = WEATHER.FOG;
                    break;
                case 5:
                case 6:
                case 7:
                    if (rand < 35)
                        GameData.instance.stateData.weather = WEATHER.SUNNY;
                    else
                        GameData.instance.stateData.weather = WEATHER.RAIN;
                    break;
                case 8:
                case 9:
                case 10://신이 != 날씨 - 안갬35  바람100
                    if (rand < 35)
                        GameData.instance.stateData.weather = WEATHER.FOG;
                    else
                        GameData.instance.stateData.weather = WEATHER.WINDY;
                    break;
                case 0:
                case 1:
                case 11:
                    if (rand < 35)
                        GameData.instance.stateData.weather = WEATHER.SNOW;
                    else
                        GameData.instance.stateData.weather = WEATHER.FOG;
                    break;
            }
        }
        else//싫은날씨
        {
            switch (month)
            {
                case 2:
                case 3:
                case 4:
                    // Only rand 70 to 84 reaches this first choice and 85 to 99 the second; for
                    // example, rand 80 in slot 6 gives a storm.
                    if (rand < 85)
                        GameData.instance.stateData.weather = WEATHER.SNOW;
                    else
                        GameData.instance.stateData.weather = WEATHER.WINDY;
                    break;
                case 5:
                case 6:
                case 7:
                    if (rand < 85)
                        GameData.instance.stateData.weather = WEATHER.STORM;
                    else
                        GameData.instance.stateData.weather = WEATHER.PARTLYCLOUDY;
                    break;
                case 8:
                case 9:
                case 10:
                    if (rand < 85)
                        GameData.instance.stateData.weather = WEATHER.RAIN;
                    else
                        GameData.instance.stateData.weather = WEATHER.STORM;
                    break;
                case 0:
                case 1:
                case 11:
                    if (rand < 85)
                        GameData.instance.stateData.weather = WEATHER.SUNNY;
                    else
                        GameData.instance.stateData.weather = WEATHER.RAIN;
                    break;
            }
        }
        // Random.Range with integers excludes the upper bound, so the next 3 to 7 calls keep this
        // weather.
        weatherInterval = Random.Range(3, 8);

        // Turns off every child except the first, which is left untouched; cloudy and partly
        // cloudy then show no effect object.
        foreach (Transform child in transform)
        {
            if (child.GetSiblingIndex() > 0)
            {
                child.gameObject.SetActive(false);
            }
        }

        switch (GameData.instance.stateData.weather)
        {
            case WEATHER.SUNNY:
                // The sunny effect only appears from hour 6 up to hour 19.
                if (GameTimer.instance.playHour >= 6 && GameTimer.instance.playHour < 20)
                    transform.GetChild(1).gameObject.SetActive(true);
                break;
            case WEATHER.RAIN:
                transform.GetChild(2).gameObject.SetActive(true);
                break;
            case WEATHER.STORM:

                transform.GetChild(4).gameObject.SetActive(true);
                break;
            case WEATHER.WINDY:

                transform.GetChild(3).gameObject.SetActive(true);
                break;
            case WEATHER.SNOW:

                transform.GetChild(5).gameObject.SetActive(true);
                break;
            case WEATHER.FOG:

                transform.GetChild(6).gameObject.SetActive(true);
                break;
        }
        dlUiManager.SetData2();
    }

    public void SetTemperature()
    {
        int dayOffset = 45;
        float onDay = dayTemperature[((GameTimer.instance.playDay + dayOffset) / 15) % 12];
        // Uses the same slot formula as SetWeather, and the hour indexes the 24-entry table, so
        // playHour must be 0 to 23. For example, playDay 100, hour 14 and sunny weather give 14.8
        // + 6 + 5 = 25.8, which triggers heat.
        float onTime = timeTemperature[GameTimer.instance.playHour];

        //기온 계산
        float total = onDay + onTime;
        //날씨마다 증감량
        if (GameData.instance.stateData.weather == WEATHER.SUNNY)
            total += sunnyTemperature;
        else if (GameData.instance.stateData.weather == WEATHER.RAIN || GameData.instance.stateData.weather == WEATHER.STORM)
            total += rainTemperature;
        else if (GameData.instance.stateData.weather == WEATHER.SNOW)
            total += snowTemperature;

        GameData.instance.stateData.temperature = total;
        dlUiManager.SetData3();

        //버프 디버프
        if (total <= 10)
        {
            //추위(이미 불타줌 무시/디버프에 추위 있으면 무시)
            if (!GameData.instance.CheckBuff(ABILITY.BUFFSOHOT) && !GameData.instance.CheckBuff(ABILITY.DEBUFFCHILL))
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFCHILL, 0));
            // Cold removes any heat debuff; the chill added just above is skipped when BUFFSOHOT
            // is active or chill already exists.
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFHOT))
                GameData.instance.RemoveBuff(ABILITY.DEBUFFHOT);
        }
        else if (total >= 25)
        {
            //더위(이미 시원해줌 무시/디버프에 더위있으면 무시)
            if (!GameData.instance.CheckBuff(ABILITY.BUFFSOCOOL) && !GameData.instance.CheckBuff(ABILITY.DEBUFFHOT))
                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFHOT, 0));
            // Mirror case at 25 or above: BUFFSOCOOL blocks the heat debuff, and chill is cleared.
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFCHILL))
                GameData.instance.RemoveBuff(ABILITY.DEBUFFCHILL);
        }
        else//온도 적 당함
        {
            // Between the two thresholds, both debuffs are cleared.
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFCHILL))
                GameData.instance.RemoveBuff(ABILITY.DEBUFFCHILL);
            if (GameData.instance.CheckBuff(ABILITY.DEBUFFHOT))
                GameData.instance.RemoveBuff(ABILITY.DEBUFFHOT);
        }
    }
}
