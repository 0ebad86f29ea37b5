/*
 * Pans and zooms the object it sits on, such as a map, by mouse and by two-finger touch. Each
 * frame Update calls CheckPinch first, and while a pinch is active the mouse wheel and mouse drag
 * are skipped. Pinch zoom follows the change in finger spacing, and pinch pan follows the movement
 * of the finger midpoint. Every move or zoom ends with Orthodontic, which clamps the position to a
 * box that grows with the scale.
 */
using UnityEngine;

public class MapObject : MonoBehaviour
{
    public Vector3 m_beginPos;
    public Vector3 m_beginObjectPos;
    public float PinchTolerance = 0.1f;
    public float PinchMin;
    public float PinchMax;
    public Vector3 moveDistancePos;
    public bool TouchFlag = false;
    private float m_PinchSmooth = 300f;
    private bool m_PinchFlag;
    private Vector3 m_PrevInputPosition;
    public float backDist;
    private Vector3 beganDistancePos = Vector3.zero;
    private Vector3 beganObjectPos = Vector3.zero;

    void Update()
    {
        CheckPinch();

        // m_PinchFlag stays set from the first two-finger frame until every touch is lifted, so
        // the mouse code below cannot fight a pinch.
        if (m_PinchFlag)
        {
            return;
        }
        
        #region マウスホイールズームイン・アウト
        float dScroll = Input.GetAxis("Mouse ScrollWheel");
        // Each frame with wheel input changes both axes by one fixed PinchTolerance step, however
        // far the wheel moved, clamped to PinchMin..PinchMax.
        if (dScroll > 0)
        {
            transform.localScale = new Vector3(Mathf.Clamp(transform.localScale.x + PinchTolerance, PinchMin, PinchMax),
                                               Mathf.Clamp(transform.localScale.y + PinchTolerance, PinchMin, PinchMax),
                                               1);
            Orthodontic();
        }
        if (dScroll < 0)
        {
            transform.localScale = new Vector3(Mathf.Clamp(transform.localScale.x - PinchTolerance, PinchMin, PinchMax),
                                               Mathf.Clamp(transform.localScale.y - PinchTolerance, PinchMin, PinchMax),
                                               1);
            Orthodontic();
        }
        #endregion
        #region マウス移動
        // The press point and object position are stored on button-down, so each later frame
        // places the object from the total drag instead of adding per-frame deltas.
        if (Input.GetMouseButtonDown(0))
        {
            m_beginPos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
            m_beginObjectPos = transform.localPosition;
            TouchFlag = true;
        }

        if (Input.GetMouseButton(0) && TouchFlag == true)
        {
            Vector3 dragPos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
            Vector3 diffPos = dragPos - m_beginPos;
            // Coordinates are rounded to whole units: a start of (10,0) dragged by (3.6,-1.2)
            // lands on (14,-1).
            transform.localPosition = new Vector3(Mathf.Round(m_beginObjectPos.x + diffPos.x), Mathf.Round(m_beginObjectPos.y + diffPos.y), 0.0f);
            Orthodontic();
        }

        if (Input.GetMouseButtonUp(0))
        {
            TouchFlag = false;
        }
        #endregion
    }
    /// <summary> /// ピンチインアウト /// </summary>
    public void CheckPinch()
    {
        // モバイルの同時タッチ数が2もしくは
        // エディタでAltが押されてたら
        if (Input.touchCount == 2 || Input.GetButton("Fire2"))
        {
            // Fire2 held with fewer than two touches also sets the flag; touchPhase then stays
            // Canceled and the switch does nothing, so this only blocks the mouse code.
            m_PinchFlag = true;

            TouchPhase touchPhase = TouchPhase.Canceled;
            Vector3 touchPosition1 = Vector3.zero;
            Vector3 touchPosition2 = Vector3.zero;

            if (Input.touchCount > 1)
            {
                //ひとつ以上がbeginで始まった指がいるばあい(タップ)
                if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    touchPhase = TouchPhase.Began;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended)
                {
                    touchPhase = TouchPhase.Ended;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    touchPhase = TouchPhase.Moved;
                }//カメラ、UIに互いの位置を割り出す
                touchPosition1 = GameManager.Display.UICamera.ScreenToWorldPoint(Input.GetTouch(0).position);
                touchPosition2 = GameManager.Display.UICamera.ScreenToWorldPoint(Input.GetTouch(1).position);
            }

            switch (touchPhase)
            {
                #region Began
                //タッチ後
                case TouchPhase.Began:
                    {
                        backDist = Vector2.Distance(touchPosition1, touchPosition2);
                        if (backDist < 1.0f)
                        {
                            backDist = 1.0f;
                        }
                        //最初の2点の中間位置を保存
                        beganDistancePos = new Vector3((touchPosition1.x + touchPosition2.x) / 2.0f, (touchPosition1.y + touchPosition2.y) / 2.0f, 0.0f);
                        beganObjectPos = transform.localPosition;
                        break;
                    }
                #endregion Began

                #region Moved
                //タッチ中
                case TouchPhase.Moved:
                    {
                        float lastDist = Vector2.Distance(touchPosition1, touchPosition2);

                        if (lastDist < 1.0f)
                        {
                            lastDist = 1.0f;
                        }

                        // For example, spreading the fingers from 100 to 160 gives 60/300 = 0.2,
                        // so size is scale + 0.2, and the Lerp at 0.5 applies only half, giving
                        // scale + 0.1.
                        float scaleChange = (lastDist - backDist) / m_PinchSmooth;

                        if (scaleChange != 0.0f)
                        {
                            float size = transform.localScale.x + (scaleChange);
                            float scale = Mathf.Lerp(transform.localScale.x, size, 0.5f);

                            transform.localScale = new Vector3(scale, scale, 1.0f);

                            // The bounds test uses the unsmoothed size and a range widened by
                            // PinchTolerance, so a pinch may go slightly past the
                            // PinchMin..PinchMax range that the wheel keeps.
                            if (size >= PinchMax + PinchTolerance)
                            {
                                transform.localScale = new Vector3(PinchMax + PinchTolerance, PinchMax + PinchTolerance, 1.0f);
                            }
                            else if (PinchMin - PinchTolerance >= size)
                            {
                                transform.localScale = new Vector3(PinchMin - PinchTolerance, PinchMin - PinchTolerance, 1.0f);
                            }

                            // backDist advances only when a change was applied, so each frame
                            // scales by the spacing change since the last applied frame, not since
                            // Began.
                            backDist = lastDist;
                        }

                        //最初の中心位置と現在の中心位置の差を足す
                        moveDistancePos = new Vector3((touchPosition1.x + touchPosition2.x) / 2.0f, (touchPosition1.y + touchPosition2.y) / 2.0f, 0.0f);
                        // Panning is absolute: the object sits at its Began position plus the
                        // midpoint's movement since Began, so a midpoint moving from (0,0) to
                        // (5,-3) shifts it by (5,-3).
                        Vector3 distancePos = new Vector3(beganDistancePos.x - moveDistancePos.x, beganDistancePos.y - moveDistancePos.y, 0.0f);
                        Vector3 nowPos = new Vector3(beganObjectPos.x - distancePos.x, beganObjectPos.y - distancePos.y, beganObjectPos.z);
                        float posX = nowPos.x;
                        float posY = nowPos.y;
                        transform.localPosition = new Vector3(posX, posY, 0.0f);

                        Orthodontic();
                        break;
                    }
                    #endregion Moved
            }
        }
        //タッチしていないなら、ピンチをしていない
        else if (Input.touchCount == 0)
        {
            // With one finger still down neither branch runs, so the flag persists until all
            // touches end.
            m_PinchFlag = false;
        }
    }
    /// <summary> ピンチの中心(2点の中間)を求める /// </summary>
    public Vector3 CenterOfVectors(params Vector3[] vectors)
    {
        // Averages the given points; null or empty input returns Vector3.zero instead of dividing
        // by zero.
        Vector3 sum = Vector3.zero;
        if (vectors == null || vectors.Length == 0)
        {
            return sum;
        }
        foreach (Vector3 vec in vectors)
        {
            sum += vec;
        }
        return sum / vectors.Length;
    }

    private void Orthodontic()
    {
        Vector3 p = transform.localPosition;
        // The bounds are half of a 720 by 1260 area times the current scale; at scale 2, x is
        // clamped to -720..720 and y to -1260..1260.
        Vector3 tl = new Vector3(720f * transform.localScale.x / -2, 1260f * transform.localScale.y / 2, 0);
        Vector3 br = new Vector3(720f * transform.localScale.x / 2, 1260f * transform.localScale.y / -2, 0);

        if (p.x < tl.x)
        {
            p.x = tl.x;
        }
        if (p.y > tl.y)
        {
            p.y = tl.y;
        }
        if (p.x > br.x)
        {
            p.x = br.x;
        }
        if (p.y < br.y)
        {
            p.y = br.y;
        }

        transform.localPosition = p;
    }
}
