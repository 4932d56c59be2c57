/// <summary>
/// Values 1 to 29 are the route node ids in MoveProcess; NONE and END fall outside the graph.
/// </summary>
public enum DETAILMAP
{
	NONE,

	BASECAMP,                 //베이스캠프
	BEACH,                  //해변
	MEADOW,                   //초원
	WATERFALL,                //폭포
	VALLEY,                    //계곡
	FOREST,           //숲
	TEMPLEOUT,           //사원
	CAVEIN,    //동굴 안
	CAVEINOUT,    //동굴 입구
	SEASHORE,               //해변
	WRECK,                //전함
	DEEPFOREST,                //밀림
	STONEPIT,       //돌산
	VOLCANO,                 //화구
	CANYON,               //협곡
	JUNGLE,           //정글
	CRATER,      //분화구
	EMPTYFOREST,       //숲
	BRIDGE,           //다리
	TEMPLE,          //사원
	CAMP2,          //캠프2
	CLIFF,          //절벽
	LAKE,            //호수
	CRASHEDPLANE,        //비행기
	SWAMP,              //늪지대
	SNOWMOUNTAIN,        //설산
	SHRINE,           //신전
	HATCH,                //해치
	MACHINE,         //오즈마
	END
}
