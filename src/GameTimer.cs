/*
 * Runs the game clock and every time-based survival rule. Update turns real time into whole game
 * minutes, at a rate set by the current game state, and passes each batch to AddTime. AddTime runs
 * the wake-up, mental, hunger, stamina, weather, clock and buff checks in that order against
 * GameData.instance and reports changes through gameUiManager. Exploration code starts the search,
 * monster and trap timers with StartSearch and checks them through GetSearchItem, GetMonster and
 * GetTrap, while SetNextTime sets when sleep or meditation ends. A static instance, set in Awake,
 * lets other code read playTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour {
    // 싱글톤
    public static GameTimer instance;

    public BadPopupController badCtr;

    // UI 매니저
    public GameUiManager gameUiManager;
    public AlertManager alertManager;
    public FileManager fileManager;

    // 1당 1분
    public long playTime;
    /// <summary>
    /// Base intervals, in playTime minutes, for the mental and hunger ticks; CheckMental and
    /// CheckHunger adjust them on each call.
    /// </summary>
    public int mentalInterval;
    public int hungerInterval;
    /// <summary>
    /// While this is true, Update returns at once, freezing the clock and all checks.
    /// </summary>
    public bool isPush;
    public bool isBattle;

    /// <summary>
    /// SetTime recomputes these from playTime on every tick; they are not saved on their own.
    /// </summary>
    public int playDay;
    public int playHour;
    public int playMinute;

    private long searchStart;   // 발견 아이템 타이머용
    private int searchInterval;  // 아이템 발견 주기(초)

    private long monsterStart;   // 몬스터 조우 타이머용
    private int monsterInterval;  // 몬스터 조우 주기(초)

    private long trapStart;     // 총기류 함정 타이머용
    private int trapInterval;  // 총기류 함정 주기(초)

    private int weatherChangeTime;      // 날시 변경 시간
    private int temperatureChangeHour;  //온도 변화 시간

    private long mentalStart;    // 정신력 감소 타이머용
    private long hungerStart;    // 배고픔 감소 타이머용

    private int moveStaminaTime;    // 이동 스테미나 소모
    private int searchStaminaTime;  // 탐색 스테미나 소모
    private int staminaZeroTime;    // 스테미나 보유량 0일때 경과 시간

    /// <summary>
    /// The fraction of a game minute carried between frames; only its whole part is passed to
    /// AddTime.
    /// </summary>
    private float _elapsedTime;
    /// <summary>
    /// The absolute playTime at which sleep or meditation ends; SetNextTime sets it.
    /// </summary>
    private long nextPlayTime;  // 다음 활동까지 남은 시간

    /// <summary>
    /// Counters for each condition, in minutes, except noappetiteTime, which counts hunger ticks.
    /// </summary>
    private int noappetiteTime; // 식욕부진 시간
    private int insomniaTime; // 불면증 시간
    private int musclepainTime; // 근육통 시간
    private int fractureTime; // 골절 시간
    private int poisoningTime; // 중독 시간

	/// <summary>
	/// Fractional stamina or mental gain carried over while sleeping or meditating; it is reset to
	/// 0 on waking.
	/// </summary>
	private double badValue;	// 침낭 퀄리티 증가 퀄리티
    void Awake() {
        instance = this;
    }

    void Start() {
        isPush = false;
        // -1 never matches an hour from 0 to 23, so the first tick always updates the temperature,
        // and the weather too if the hour is even.
        weatherChangeTime = -1;
        temperatureChangeHour = -1;
    }

    void Update() {
        if (isPush) return;

        // 플레이어 사망
        if (GameData.instance.stateData.gameState == GAMESTATE.PLAYERDIE) return;

        // An endingState of 1 requests the ending; setting it to 2 first makes this block run only
        // once, and the game is saved before the state switches to ENDING.
        if(GameData.instance.endingState == 1)
        {
            GameData.instance.endingState = 2;
            GameData.instance.stateData.gamePopup = POPUP.NONE;
            fileManager.SaveNewFile();
            GameData.instance.stateData.gameState = GAMESTATE.ENDING;
            alertManager.ShowEndingAlert();
            GlobalData.bgSound = BGSOUND.ENDING;
        }

        // Game minutes per real second: 100 while sleeping or meditating, 50 while moving on the
        // map, 2 otherwise. Example: a 0.02 s frame while moving adds 1.0 minute; the same frame
        // elsewhere adds 0.04, so about 25 frames pass before AddTime runs.
        if (GameData.instance.stateData.gameState == GAMESTATE.SLEEPING ||
            GameData.instance.stateData.gameState == GAMESTATE.MEDITATE)
        {
            _elapsedTime += Time.deltaTime * 100;
        }
        else if (GameData.instance.stateData.gameState == GAMESTATE.MAPMOVE)
        {
            _elapsedTime += Time.deltaTime * 50;
        }
        else
        {
            _elapsedTime += Time.deltaTime * 2;
        }

        if (_elapsedTime >= 1f) {
            // Flooring passes only whole minutes; for example 2.6 gives AddTime(2), and 0.6 stays
            // in _elapsedTime.
            AddTime(Mathf.FloorToInt(_elapsedTime));
        }
			

        // 체력이 0이되면 사망
        if (GameData.instance.playData.life <= 0) {
            GameData.instance.stateData.gameState = GAMESTATE.PLAYERDIE;
            alertManager.ShowPlayerDieAlert();
        }

        if(Application.platform == RuntimePlatform.Android)
        {
            // GetKey is true on every frame the key is held, so the alert call repeats while
            // Escape stays down.
            if (Input.GetKey(KeyCode.Escape))
            {
                alertManager.ShowExitAlert();
            }
        }
    }

    private void AddTime(int num) {
        // Subtracting instead of zeroing keeps the fractional remainder.
        _elapsedTime -= num;
        playTime += num;

        // The wake-up check runs first: if it ends sleep or meditation, the state is already
        // DETAILEMAP, so this tick's CheckMental and CheckStamina skip their bed-recovery
        // branches.
        CheckNextPlay();
        CheckMental(num);
        CheckHunger();
        CheckStamina(num);

        CheckWeather(num);

        // Runs before the insomnia check below, which reads the freshly updated playHour.
        SetTime();

		BuffTimer (num);

        if (GameData.instance.stateData.gameState == GAMESTATE.SLEEPING)
        {
            // Sleeping between hours 7 and 19 counts toward insomnia: after more than 360 such
            // minutes, insomnia is added for 4320 minutes if it is not already active. Sleeping at
            // other hours resets the counter, and other states leave it as it is.
            if (playHour > 6 && playHour < 20)
            {
                insomniaTime += num;
                if (insomniaTime > 360)
                {
                    insomniaTime = 0;
                    if (!GameData.instance.CheckBuff(ABILITY.DEBUFFINSOMNIA))
                    {
                        GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFINSOMNIA, 4320));
                    }
                }
            }
            else
            {
                insomniaTime = 0;
            }
        }

        if (GameData.instance.stateData.gameState == GAMESTATE.DETAILEMAP)
        {
            // The camps clear muscle pain and its counter. Elsewhere on the detail map, more than
            // 480 minutes add it with a buffTime of 0, which BuffTimer never decrements, so it
            // lasts until the player is back at BASECAMP or CAMP2.
            if (GameData.instance.stateData.playerLocal == DETAILMAP.BASECAMP ||
                GameData.instance.stateData.playerLocal == DETAILMAP.CAMP2)
            {
                musclepainTime = 0;
                if (GameData.instance.CheckBuff(ABILITY.DEBUFFMUSCLEPAIN))
                {
                    GameData.instance.RemoveBuff(ABILITY.DEBUFFMUSCLEPAIN);
                }
            }
            else
            {
                musclepainTime += num;
                if(musclepainTime > 480)
                {
                    musclepainTime = 0;
                    if(!GameData.instance.CheckBuff(ABILITY.DEBUFFMUSCLEPAIN))
                    {
                        GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFMUSCLEPAIN, 0));
                    }
                }
            }
        }
    }

    private void SetTime() {
        // 하루 체크
        int tempDay = (int)(playTime / 60 / 24);
        // SetData1 runs only when the day changes; day 0 matches playDay's default, so it is not
        // called at the very start.
        if (playDay != tempDay) {
            playDay = tempDay;
            gameUiManager.SetData1();
        }

        // 시간 체크
        playHour = (int)((playTime / 60) % 24);

        // 분 체크
        playMinute = (int)(playTime % 60);

        // Text 변경
        gameUiManager.SetData4();
    }

    /// <summary>
    /// 다음 타이머 활성화
    /// </summary>
    private void CheckNextPlay() {
        if (GameData.instance.stateData.gameState == GAMESTATE.SLEEPING ||
            GameData.instance.stateData.gameState == GAMESTATE.MEDITATE) {
            // The comparison is strict: with a nextPlayTime of 500, the end comes on the first
            // tick where playTime is 501 or more.
            if (nextPlayTime < playTime) {
                alertManager.ExitNomalAlert();
                // The state is read before it is overwritten so that sleep ends with AddStamina(1)
                // and meditation with MinusMental(1).
                bool wasSleeping = GameData.instance.stateData.gameState == GAMESTATE.SLEEPING;
                GameData.instance.stateData.gameState = GAMESTATE.DETAILEMAP;
                badValue = 0;
                if (wasSleeping) {
                    gameUiManager.AddStamina(1);
                }
                else {
                    gameUiManager.MinusMental(1);
                }
            }
        }
    }

    /// <summary>
    /// 정신력 감소
    /// </summary>
    /// <param name="num"></param>
    private void CheckMental(int num) {
        if (GameData.instance.stateData.gameState == GAMESTATE.MEDITATE)
        {
            // badLevel sets the rate per minute; values outside 1 to 4 add nothing. Example: level
            // 1 adds 0.08 per minute and passes 1 after 13 minutes (1.04), sending 1 and keeping
            // 0.04. Level 4 reaches exactly 1.0 at 8 minutes, which is not above 1, so its first
            // point comes at minute 9.
            switch (GameData.instance.campData.badLevel)
            {
                case 1:
                    badValue += 0.08 * num;
                    break;
                case 2:
                    badValue += 0.09 * num;
                    break;
                case 3:
                    badValue += 0.105 * num;
                    break;
                case 4:
                    badValue += 0.125 * num;
                    break;
            }
            if (badValue > 1)
            {
                // Dividing by 1 and casting keeps only the whole part.
                int temp = (int)(badValue / 1);
                gameUiManager.MinusMental(temp);
                badValue -= temp;
            }
        }


        // 정신력 감소
        if (mentalStart == 0 || GameData.instance.playData.isSleep) {
            // This branch is taken on the first call and all through sleep, so mentalStart stays
            // at the current time and no mental tick is counted while sleeping.
            mentalStart = playTime;
        }
        else {
            // Low hunger and low stamina shorten the interval; for example, a mentalInterval of
            // 120 with both below 20 becomes 70, so the tick fires once more than 70 minutes have
            // passed.
            int tempInterval = mentalInterval;
            if(GameData.instance.playData.hunger < 20)
            {
                tempInterval -= 20;
            }
            if (GameData.instance.playData.stamina < 20)
            {
                tempInterval -= 30;
            }

            if (playTime - mentalStart > tempInterval) {
                // With BUFFFRESH no mental change is applied, but the timer still restarts;
                // AddMental receives this tick's minutes, not 1.
                if (!GameData.instance.CheckBuff(ABILITY.BUFFFRESH)) {
                    gameUiManager.AddMental(num);
                }
                mentalStart = playTime;
            }
        }
    }

    /// <summary>
    /// 포만감 감소
    /// </summary>
    private void CheckHunger() {
        // The first call only starts the timer, and it resets noappetiteTime along with it.
        if (hungerStart == 0) {
            hungerStart = playTime;
            noappetiteTime = 0;
        }
        else {
            int tempInterval = hungerInterval;
            // At zero hunger the interval grows by 60, and each tick costs 1 stamina instead of
            // hunger.
            if(GameData.instance.playData.hunger == 0)
            {
                tempInterval += 60;
                // 배고픔 감소
                if (playTime - hungerStart > tempInterval)
                {
                    gameUiManager.MinusStamina(1);
                    hungerStart = playTime;
                }
            }
            else
            {
                if (GameData.instance.playData.isSleep)
                {
                    // Sleeping makes the hunger interval 15 minutes longer.
                    tempInterval += 15;
                }

                // 배고픔 감소
                if (playTime - hungerStart > tempInterval)
                {
                    gameUiManager.MinusHunger(1);
                    hungerStart = playTime;

                    // 식중독에 걸렸을 경우
                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFFOODPOISONING))
                    {
                        gameUiManager.MinusStamina(1);
                    }

                    // 배고픔 상태에서 4시간 경과
                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFHUNGER))
                    {
                        // noappetiteTime counts hunger ticks spent under DEBUFFHUNGER while
                        // no-appetite is not active; after more than 240 such ticks, no-appetite
                        // is added for 1440 minutes. Any tick without DEBUFFHUNGER, or with
                        // no-appetite already active, resets it.
                        if (!GameData.instance.CheckBuff(ABILITY.DEBUFFNOAPPETITE))
                        {
                            noappetiteTime++;
                            if (noappetiteTime > 240)
                            {
                                noappetiteTime = 0;
                                GameData.instance.gameBuff.Add(new GameBuff(ABILITY.DEBUFFNOAPPETITE, 1440));
                            }
                        }
                        else
                        {
                            noappetiteTime = 0;
                        }
                    }
                    else
                    {
                        noappetiteTime = 0;
                    }
                }
            }
        }
    }

    private void CheckStamina(int num) {
        if (GameData.instance.stateData.gameState == GAMESTATE.SLEEPING)
        {
            // Uses the same bed-level rates as meditation in CheckMental, but whole units go to
            // AddStamina; badValue is shared with CheckMental, and CheckNextPlay resets it.
            switch (GameData.instance.campData.badLevel)
            {
                case 1:
                    badValue += 0.08 * num;
                    break;
                case 2:
                    badValue += 0.09 * num;
                    break;
                case 3:
                    badValue += 0.105 * num;
                    break;
                case 4:
                    badValue += 0.125 * num;
                    break;
            }
            if (badValue > 1)
            {
                int temp = (int)(badValue / 1);
                gameUiManager.AddStamina(temp);
                badValue -= temp;
            }
        }

        // At zero stamina, every 60 minutes passed costs 1 life; subtracting 60 keeps the extra
        // minutes, so 65 leaves 5 toward the next loss.
        if (GameData.instance.playData.stamina == 0) {
            staminaZeroTime += num;
            if (staminaZeroTime > 60) {
                gameUiManager.MinusLife(1);
                staminaZeroTime -= 60;
            }
        }
        else {
            staminaZeroTime = 0;
            // While exploring away from the camps, stamina drops each time more than 120 minutes
            // build up, or 240 with BUFFINSTINCT. Example: being hot and bleeding costs 1 + 1 + 2
            // = 4.
            if (GameData.instance.stateData.gameState == GAMESTATE.DETAILEMAP &&
                GameData.instance.stateData.playerLocal != DETAILMAP.BASECAMP &&
                GameData.instance.stateData.playerLocal != DETAILMAP.CAMP2) {
                searchStaminaTime += num;
                int tempTime = 120;

                // 본능 활성화 상태
                if (GameData.instance.CheckBuff(ABILITY.BUFFINSTINCT)) tempTime = 240;
                if (searchStaminaTime > tempTime) {
                    int tempStamina = 1; 
                    // 더위,추위 상태
                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFHOT)|| GameData.instance.CheckBuff(ABILITY.DEBUFFCHILL)) {
                        tempStamina += 1;
                    }
                    // 출혈 상태
                    if( GameData.instance.CheckBuff(ABILITY.DEBUFFBLEEDING) ) {
                        tempStamina += 2;
                    }
                    gameUiManager.MinusStamina(tempStamina);
                    searchStaminaTime -= tempTime;
                }
            }
            else if (GameData.instance.stateData.gameState == GAMESTATE.MAPMOVE) {
                // Map movement uses half the exploring interval, 60 or 120 with BUFFINSTINCT;
                // searchStaminaTime is shared with the exploring branch and is not reset when the
                // state changes.
                searchStaminaTime += num;
                int tempTime = 60;
                // 본능 활성화 상태
                if (GameData.instance.CheckBuff(ABILITY.BUFFINSTINCT)) tempTime = 120;
                if (searchStaminaTime > tempTime) {
                    int tempStamina = 1;
                    // 더위,추위 상태
                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFHOT) || GameData.instance.CheckBuff(ABILITY.DEBUFFCHILL)) {
                        tempStamina += 1;
                    }
                    // 출혈 상태
                    if (GameData.instance.CheckBuff(ABILITY.DEBUFFBLEEDING)) {
                        tempStamina += 2;
                    }
                    gameUiManager.MinusStamina(tempStamina);
                    searchStaminaTime -= tempTime;
                }

                // 골절 상태
                if (GameData.instance.CheckBuff(ABILITY.DEBUFFFRACTURE)) {
                    // A fracture costs 1 life per 90 minutes only during map movement;
                    // fractureTime keeps its count in other states and resets only while moving
                    // without a fracture.
                    fractureTime += num;
                    if (fractureTime > 90)
                    {
                        gameUiManager.MinusLife(1);
                        fractureTime -= 90;
                    }
                }
                else
                {
                    fractureTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// 아이템 발견 타이머 초기화
    /// </summary>
    public void StartSearch(int _searchInterval, int _monsterInterval, int _trapInterval) {
        // Restarting all three timers at the current playTime gives a new area full intervals.
        searchStart = playTime;
        monsterStart = playTime;
        trapStart = playTime;

        searchInterval = _searchInterval;
        monsterInterval = _monsterInterval;
        trapInterval = _trapInterval;
    }

    /// <summary>
    /// 아이템 발견
    /// </summary>
    /// <returns></returns>
    public bool GetSearchItem() {
        // Example: a searchInterval of 30 and a search stat of 10 give 20; DEBUFFEXPLORATION
        // doubles that to 40 after the subtraction, and storm or windy weather adds 5 for 45, so
        // an item is found once playTime passes searchStart + 45. A search stat larger than the
        // interval can make the value negative.
        float _searchInterval = searchInterval;
        _searchInterval -= GameData.instance.playData.search;

        // 무감각 상태
        if(GameData.instance.CheckBuff(ABILITY.DEBUFFEXPLORATION)) _searchInterval *= 2;
        if(GameData.instance.stateData.weather == WEATHER.STORM || GameData.instance.stateData.weather == WEATHER.WINDY)
            _searchInterval += 5;

        // 아이템 발견
        if (searchStart + _searchInterval < playTime) {
            // Finding an item restarts the search timer.
            searchStart = playTime;
            return true;
        }


        return false;
    }

    /// <summary>
    /// 몬스터 조우 타이머 초기화
    /// </summary>
    public void SetMonsterTime()
    {
        monsterStart = playTime;
    }

    /// <summary>
    /// 몬스터 조우
    /// </summary>
    /// <returns></returns>
    public bool GetMonster()
    {
        // Unlike GetSearchItem and GetTrap, this does not restart its timer; it keeps returning
        // true until SetMonsterTime or StartSearch is called.
        long tempStart = playTime - monsterStart;

        // Night is hours 0 to 6 and 21 to 23, when the interval shrinks by a fifth and is
        // truncated, so 100 becomes 80 and 33 becomes 26.
        int _monsterInterval = monsterInterval;

        // 야간일때
        if (instance.playHour <= 6 || instance.playHour > 20) _monsterInterval = (int)(_monsterInterval * 0.8f);

        if (tempStart > _monsterInterval)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 함정 발동 체크
    /// </summary>
    public bool GetTrap()
    {
        long tempStart = playTime - trapStart;

        // A trap fires once more than trapInterval minutes have passed, and then its timer
        // restarts.
        if (tempStart > trapInterval) {
            trapStart = playTime;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 다음 타이머 활성화
    /// </summary>
    public void SetNextTime(int _time)
    {
        // Stores an absolute time; for example, calling this with 480 at a playTime of 1000 ends
        // sleep or meditation on the first tick after 1480.
        nextPlayTime = (playTime + _time);
    }

    private void CheckWeather(int num) {
        // 날시 변경
        if (playHour % 2 == 0 && weatherChangeTime != playHour) {
            // The weather changes on even hours, once for each hour value.
            gameUiManager.SetWeather();
            weatherChangeTime = playHour;
        }

        // 온도 변화
        if(temperatureChangeHour != playHour) {
            // The temperature updates whenever the hour differs from the last update.
            gameUiManager.SetTemperature();
            temperatureChangeHour = playHour;
        }

        // UFO추락
        if (GameData.instance.stateData.ufoTime > 0) {
            // ufoTime counts down by this tick's minutes while it is positive.
            GameData.instance.stateData.ufoTime -= num;
        }
    }

    private void BuffTimer(int num)
    {
        // Looping from the end means RemoveAt never shifts an entry that has not been visited yet.
        for (int i = GameData.instance.gameBuff.Count; i > 0; i--)
        {
            int tempI = i - 1;

            // 게임 실행 시간 체크
            if (GameData.instance.gameBuff[tempI].buff == ABILITY.DEBUFFNOAPPETITE ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.DEBUFFINSOMNIA ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.BUFFFRESH ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.DEBUFFFOODPOISONING ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.BUFFINSTINCT ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.BUFFEXCITEMENT ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.BUFFSOHOT ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.BUFFSOCOOL ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.DEBUFFBLEEDING ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.DEBUFFFRACTURE ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.DEBUFFPOISONING ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.DEBUFFHALLUCINOSIS ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.DEBUFFLOSTDIRECTION ||
                GameData.instance.gameBuff[tempI].buff == ABILITY.DEBUFFEXPLORATION)
            {
                // Only the buffs listed above expire; a buff with a buffTime of 0 or less is never
                // decremented and stays until something else removes it.
                if (GameData.instance.gameBuff[tempI].buffTime > 0)
                {
                    GameData.instance.gameBuff[tempI].buffTime -= num;
                    if (GameData.instance.gameBuff[tempI].buffTime <= 0)
                    {
                        GameData.instance.gameBuff.RemoveAt(tempI);
                    }
                }
            }
        }

        // 중독 상태
        if (GameData.instance.CheckBuff(ABILITY.DEBUFFPOISONING))
        {
            // Poisoning costs 1 life per 90 minutes and keeps the extra minutes; the counter
            // resets once the buff is gone.
            poisoningTime += num;
            if (poisoningTime > 90)
            {
                gameUiManager.MinusLife(1);
                poisoningTime -= 90;
            }
        }
        else
        {
            poisoningTime = 0;
        }
    }
}
