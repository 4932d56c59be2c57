/*
 * Pans and zooms the world-map camera from mouse drag, the scroll wheel and a two-finger pinch.
 * Input is ignored unless the game is on the world map with no popup or tutorial alert showing.
 * Drag, zoom and outside repositioning through SetMovePosition all end in CameraLimit, which
 * pushes the camera back so its view stays inside a square reaching 20.48 units from the origin on
 * each axis.
 */
using UnityEngine;

public class MoveMapCtr : MonoBehaviour {
    public Transform mainCamera;

    public float scaleSpeed;
    public float scaleMin;
    public float scaleMax;

    Vector3 initMousePos;

    //터치 두손가락 간격
    float m_OldTouchDistance;
    float m_NowTouchDistance;

    /// <summary>
    /// Set only by a single-pointer press and cleared during a pinch, so a pinch never turns into a
    /// drag.
    /// </summary>
    private bool isDrag;

    // Use this for initialization
    void Start () {
        TutorialManager.instance.CheckTutorial(0);
    }
	
	// Update is called once per frame
	void Update () {
        if (GameData.instance.stateData.gameState != GAMESTATE.WORLDMAP || GameData.instance.stateData.gamePopup != POPUP.NONE)
        {
            return;
        }

        if (GameData.instance.isTutorialAlert)
        {
            return;
        }

        // The wheel zooms by scaleSpeed per second, and values within 0.01 of zero are ignored.
        float wheelAxisValue = Input.GetAxis("Mouse ScrollWheel");
        if(wheelAxisValue > 0.01f)
        {
            ZoomIn(scaleSpeed * Time.deltaTime);
        }
        else if (wheelAxisValue < -0.01f)
        {
            ZoomOut(scaleSpeed * Time.deltaTime);
        }

        int touchCount = Input.touchCount;
        if (touchCount == 2)
        {
            // Zero means the pinch has just begun, so its first frame compares equal and does not
            // zoom.
            if(m_OldTouchDistance == 0)
            {
                m_OldTouchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
            }
            m_NowTouchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);

            if (m_NowTouchDistance > m_OldTouchDistance)
            {
                //줌인
                ZoomIn(scaleSpeed * Time.deltaTime);
            }
            else if (m_NowTouchDistance < m_OldTouchDistance)
            {
                ZoomOut(scaleSpeed * Time.deltaTime);
            }
            m_OldTouchDistance = m_NowTouchDistance;
            isDrag = false;
        }
        else
        {
            // Resetting both whenever there are not exactly two touches makes the next pinch start
            // fresh.
            m_NowTouchDistance = 0;
            m_OldTouchDistance = 0;
        }
    }

    void OnMouseDown()
    {
        if (GameData.instance.stateData.gameState != GAMESTATE.WORLDMAP || GameData.instance.stateData.gamePopup != POPUP.NONE)
        {
            return;
        }

        if (GameData.instance.isTutorialAlert)
        {
            return;
        }


        if (Input.touchCount > 1)
            return;

        initMousePos = Input.mousePosition;
        initMousePos.z = -10;
        isDrag = true;
    }

    void OnMouseDrag()
    {
        if (GameData.instance.stateData.gameState != GAMESTATE.WORLDMAP || GameData.instance.stateData.gamePopup != POPUP.NONE)
        {
            return;
        }

        if (GameData.instance.isTutorialAlert)
        {
            return;
        }

        if (Input.touchCount > 1) return;
        if (!isDrag) return;

        Vector3 moveDis = Input.mousePosition;
        moveDis.z = -10;
        // The camera moves opposite to the pointer so the map follows the finger, and the start
        // point is reset each frame, so moveDis is a per-frame delta.
        moveDis = initMousePos - moveDis;
        moveDis.z = 0;

        initMousePos = Input.mousePosition;
        initMousePos.z = -10;

        Vector3 pos;
        // Scaling by orthographicSize keeps drag speed matched to zoom: a 10-pixel move at size 5
        // shifts the camera 10*5/500 = 0.1 units.
        pos = mainCamera.position + (moveDis * Camera.main.orthographicSize) / 500;
        mainCamera.position = pos;

        CameraLimit();
    }

    private void CameraLimit()
    {
        Vector2 viewTopRight;
        viewTopRight =  Camera.main.ViewportToWorldPoint(new Vector2(1, 1));

        Vector2 viewBottomLeft;
        viewBottomLeft = Camera.main.ViewportToWorldPoint(new Vector2(0, 0));

        float moveX;
        float moveY;
        
        moveX = mainCamera.position.x;
        moveY = mainCamera.position.y;

        // Each axis is corrected on one side only. If the right edge is at 21.0, the camera moves
        // left by 0.52, and the left edge is checked only when the right edge is inside.
        if (viewTopRight.x > 20.48f)
        {
            moveX -= viewTopRight.x - 20.48f;
        }
        else if (viewBottomLeft.x < -20.48f)
        {
            moveX -= viewBottomLeft.x - (-20.48f);
        }

        if (viewTopRight.y > 20.48f)
        {
            moveY -= viewTopRight.y - 20.48f;
        }
        else if (viewBottomLeft.y < -20.48f)
        {
            moveY -= viewBottomLeft.y - (-20.48f);
        }

        // z is reset to -10 whatever the caller passed, which matters because MoveProcess passes
        // positions with z of 0.
        Vector3 newPos = new Vector3(moveX, moveY, -10);
        mainCamera.position = newPos;
    }

    private void ZoomOut(float _orthSize)
    {
        Camera.main.orthographicSize += _orthSize;
        if (Camera.main.orthographicSize > scaleMax)
        {
            Camera.main.orthographicSize = scaleMax;
        }

        CameraLimit();
    }
    
    private void ZoomIn(float _orthSize)
    {
        Camera.main.orthographicSize -= _orthSize;
        if (Camera.main.orthographicSize < scaleMin)
        {
            Camera.main.orthographicSize = scaleMin;
        }

        CameraLimit();
    }

    public void SetMovePosition(Vector3 _pos)
    {
        mainCamera.position = _pos;

        CameraLimit();
    }
}
