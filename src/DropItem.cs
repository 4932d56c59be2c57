/*
 * Animates a clickable dropped item that drifts around its spawn point until clicked. On click it
 * either removes itself or, if it is a fixed drop the parent's DropItemController accepts into the
 * bag, flies to the bag icon and fades out. The integer aniState drives Update: 0 wanders, 1 flies
 * and 2 fades. Clicks act only in state 0, and every click action goes through the
 * DropItemController on the parent transform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropItem : MonoBehaviour, IPointerClickHandler
{
    public int dropItemIndex;
    public bool isFixed;
    /// <summary>
    /// The values are 0 wandering, 1 flying to the bag, 2 fading and 3 finished; 3 matches no
    /// branch in Update.
    /// </summary>
    private int aniState;
    private float alphaColor;
    private Vector3 firstPos;
    private Vector3 movePos;

    /// <summary>
    /// This is the wander speed in local units per second, so a 50-unit hop takes about 5 seconds.
    /// </summary>
    private float speed = 10;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Once collected (state 1 and on) the drop is only flying to the bag or fading out.
        if(aniState != 0)
        {
            return;
        }

        if(isFixed == true)
        {
            if (dropItemIndex == 184)
            {
                transform.parent.GetComponent<DropItemController>().ShowInterstitial();
                Destroy(gameObject);
                
            }
            else
            {
                if(transform.parent.GetComponent<DropItemController>().IsBagItem(dropItemIndex) == true) //아이템이 채우기 가능한 아이템인가
                {
                    transform.parent.GetComponent<DropItemController>().AddBagItem(dropItemIndex);
                    // Only child 1 stays visible, since that image is the one faded in state 2.
                    transform.GetChild(0).gameObject.SetActive(false);
                    transform.GetChild(2).gameObject.SetActive(false);
                    // Only x and y are copied, so movePos keeps the z it already had.
                    Vector3 pos = transform.parent.GetComponent<DropItemController>().GetBagIconPosition();
                    movePos.x = pos.x;
                    movePos.y = pos.y;
                    aniState = 1;
                    GlobalData.effectSound = EFFECTSOUND.ITEMGET;
                    
                }
                else
                {
                    transform.parent.GetComponent<DropItemController>().ShowBagFullAlert();
                }

            }


        }
        else //그냥 퀘스트에 떨어진 지료
        {
            Destroy(gameObject);
            GlobalData.effectSound = EFFECTSOUND.QUESTIONGET;
        }
        

    }

    // Start is called before the first frame update
    void Start()
    {
        aniState = 0;
        firstPos = transform.localPosition;
        // Each target lies within 50 units of the spawn point on x and y, so the drop stays inside
        // a 100 by 100 square.
        movePos.x = firstPos.x + Random.Range(-50f, 50f);
        movePos.y = firstPos.y + Random.Range(-50f, 50f);
    }

    // Update is called once per frame
    void Update()
    {
        if(aniState == 0) //랜덤하게 움직임
        {
            // Coming within 1 unit counts as arrival, and a new random target is picked instead of
            // stepping further.
            if (Vector3.Distance(transform.localPosition, movePos) < 1)
            {
                movePos.x = firstPos.x + Random.Range(-50f, 50f);
                movePos.y = firstPos.y + Random.Range(-50f, 50f);
            }
            else
            {
                float dis = speed * Time.deltaTime;
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, movePos, dis);
            }
            
        }
        else if(aniState == 1) //Bag에 모여듬
        {
            // Unlike state 0, this step uses world positions, treating the bag icon position as a
            // world target.
            if (Vector3.Distance(transform.position, movePos) < 1)
            {
                
                alphaColor = 1f;
                transform.parent.GetComponent<DropItemController>().ShowBagAnimaion();
                aniState = 2;
            }
            else
            {
                // The flight uses a fixed 4000 units per second rather than the wander speed.
                float dis = 4000 * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, movePos, dis);
            }

            
        }
        else if(aniState == 2) //Bag에 파편 아이콘 흐릿이 사라짐
        {
            // Alpha falls by 10 per second from 1, so the fade lasts about 0.1 seconds.
            alphaColor = alphaColor - (10 * Time.deltaTime);
            if(alphaColor < 0)
            {
                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, and state 3 keeps the fading
                // branch from running again meanwhile.
                aniState = 3;
            }
            else
            {
                Color color = transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color;
                color.a = alphaColor;
                transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = color;
            }
        }
        
    }


}
