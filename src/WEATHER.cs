public enum WEATHER
{
    NONE, //아직 날씨를 정하지 않은 상태
    SUNNY, //맑음
    PARTLYCLOUDY,  //구름조금
    CLOUDY,   //흐림
    RAIN,  //비
    STORM,   //폭우
    WINDY,    //바람
    SNOW,    //눈
    FOG,    //안개
    /// <summary>
    /// END follows FOG, so its value 9 equals the number of members before it.
    /// </summary>
    END
}
