/*
 * Runs one scrollable scene. Initialize finds the background and event layers, spawns a child
 * camera, derives the map edges from the background size and starts music; a coroutine then shows
 * the localized title before unlocking input and initializing every event. Each frame, Update
 * sends taps through the static CheckEventHint, which raycasts and hands hits to
 * ECTouchEvent.OnTouch. It sends drags through CheckSlide, which moves the camera inside the map
 * via GetVaildPosition. Exit saves the arrival point from navigation data and loads the next
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ECScene : MonoBehaviour
{
    public bool Debugable;

    public string Date;

    public bool IsShowController;

    public bool IsShowExit;

    public Object Music;

    public Camera SceneCameraPrefab;

    public Camera SceneCamera;

    [SerializeField]
    protected ECBackgroundLayer BackgroundLayer;

    [SerializeField]
    protected ECEventLayer EventLayer;

    [SerializeField]
    protected Rect m_RegionOfMap;

    /// <summary>
    /// Static, so ECScene and ECSmartItem share one press point, in UI-camera world space.
    /// </summary>
    protected static Vector2 m_TouchBeganPos;

    protected Vector2 m_SlideTouchBeganPos;

    protected Vector2 m_CameraTouchBeganPos;

    /// <summary>
    /// The largest press-to-release travel that still counts as a tap; CheckSlide also ignores
    /// drags shorter than this.
    /// </summary>
    protected static float ActiveMoveDistance = 30;

    /// <summary>
    /// Only y and height are read: the view may rise Margin.y above the map's top and sink
    /// Margin.height below its bottom.
    /// </summary>
    public Rect Margin;

    private bool canSlide;

    public virtual void Start()
    {
    }

    /// <summary>
    /// SceneCamera, both layers and canSlide are set here, so Update relies on this having run.
    /// </summary>
    public virtual void Initialize(bool quick)
    {
        this.BackgroundLayer = base.GetComponentInChildren<ECBackgroundLayer>();
        this.EventLayer = base.GetComponentInChildren<ECEventLayer>();

        // Puts the event layer 100 units toward the camera, which sits at −1000 on the same axis.
        this.EventLayer.transform.localPosition = Vector3.back * 100;

        this.SceneCamera = GameManager.Instantiate<Camera>(this.SceneCameraPrefab);
        this.SceneCamera.transform.parent = this.transform;
        this.SceneCamera.transform.localPosition = Vector3.back * 1000;

        // Sliding is on when either background dimension is positive; a zero-size background
        // leaves the camera fixed.
        Vector2 size = this.BackgroundLayer.Size;
        if (size.x > 0 || size.y > 0)
        {
            this.canSlide = true;
        }
        else
        {
            this.canSlide = false;
        }

        // The fields hold edges, not a size: x is left, y is top, width is right and height is
        // bottom, centred on the scene origin. A 2048×1536 background gives −1024, 768, 1024,
        // −768.
        this.m_RegionOfMap = new Rect(size.x / -2f, size.y / 2f, size.x / 2f, size.y / -2f);

        if (this.Music != null)
        {
            GameManager.Sound.PlayBGM(this.Music.name, 3f);
        }

        StartCoroutine(InitializeCoroutine(quick));
    }


    public IEnumerator InitializeCoroutine(bool quick)
    {
        if (!quick)
        {
            // An instance named "Hall(Clone)" looks up "LK_RN_HALL"; an empty result skips the
            // title and its four seconds of waiting.
            string title = Localize.Format("LK_RN_" + this.gameObject.name.ToUpper().Replace("(CLONE)", string.Empty));
            if (!string.IsNullOrEmpty(title))
            {
                yield return new WaitForSeconds(1f);
                Singleton<GUIGroup>.Instance.ShowTitlePanel(this.gameObject.name);

                yield return new WaitForSeconds(3f);
                Singleton<GUIGroup>.Instance.Title.Hide();
            }
        }

        // Input is unlocked, and events are initialized, only after the title has shown and
        // hidden.
        GameController.Instance.UnLock();

        // Passing true includes inactive events, so hidden ones are initialized too.
        var ecEvents = this.EventLayer.GetComponentsInChildren<ECEvent>(true);
        for (int i = 0; i < ecEvents.Length; ++i)
        {
            ecEvents[i].Initialize();
        }
    }

    protected virtual void Update()
    {
        // Hits on an ECLightMaskEvent are claimed here: TEXT_EVENT is posted with the LK_COMMON_01
        // key and the touch effect is shown. Returning true stops CheckEventHint before any
        // ECTouchEvent on that spot is tried.
        CheckEventHint(this.SceneCamera, GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUI || Singleton<GUIGroup>.Instance.IsSubShowed, (hit2D) =>
        {
            var lightEvent = hit2D.collider.GetComponent<ECLightMaskEvent>();
            if (lightEvent != null)
            {
                NotificationCenter.Instance.PostNotification(MSG.TEXT_EVENT, Strings.LK_COMMON_01.ToString());
                Vector2 clickedPosition = (Vector2)GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
                Singleton<EffectController>.Instance.ShowTouchEffect(clickedPosition);
                return true;
            }

            return false;
        });

        if (this.canSlide)
        {
            this.CheckSlide();
        }
    }

    /// <summary>
    /// A press records its start point. A release within ActiveMoveDistance is a tap: it is raycast
    /// through testCamera, and each hit is offered first to checkFunc and then to its ECTouchEvent.
    /// Unless a handler ends the call, the generic touch effect shows and SCENE_TAPED is posted,
    /// even while events are locked.
    /// </summary>
    public static void CheckEventHint(Camera testCamera, bool ignoreCondition, System.Func<RaycastHit2D, bool> checkFunc)
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (ignoreCondition)
            {
                return;
            }

            m_TouchBeganPos = (Vector2)GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (ignoreCondition)
            {
                return;
            }

            Vector2 clickedPosition = (Vector2)GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
            // A press at (0, 0) released at (20, 10) moved about 22.4 units, under 30, so it
            // counts as a tap.
            if (Vector2.Distance(clickedPosition, m_TouchBeganPos) < ActiveMoveDistance)
            {
                if (!GameController.Instance.IsLockEvent)
                {
                    Vector2 mousePosition = (Vector2)testCamera.ScreenToWorldPoint(Input.mousePosition);
                    RaycastHit2D[] hit2D = Physics2D.RaycastAll(mousePosition, Vector2.zero);
                    foreach (var item in hit2D)
                    {
                        if (item.collider != null)
                        {
                            if (checkFunc != null && checkFunc(item))
                            {
                                return;
                            }

                            var ecTouchEvent = item.collider.GetComponent<ECTouchEvent>();
                            // Only the first hit whose OnTouch returns true is handled; a false
                            // return lets the next collider be tried.
                            if (ecTouchEvent != null && ecTouchEvent.OnTouch())
                            {
                                // A custom effect returning true suppresses the generic effect and
                                // SCENE_TAPED; returning false still shows them.
                                if (ecTouchEvent.ShowCustomizeTouchEffect != null)
                                {
                                    bool result = ecTouchEvent.ShowCustomizeTouchEffect(clickedPosition);
                                    if (result)
                                    {
                                        return;
                                    }

                                    break;
                                }

                                break;
                            }
                        }
                    }
                }

                Singleton<EffectController>.Instance.ShowTouchEffect(clickedPosition);
                NotificationCenter.Instance.PostNotification(MSG.SCENE_TAPED, clickedPosition);
            }
        }
    }

    /// <summary>
    /// Positions are measured relative to the camera, so its own movement during the drag does not
    /// shift the finger offset. The camera moves opposite the finger, so the map follows it.
    /// Multi-touch is ignored.
    /// </summary>
    public void CheckSlide()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUI || Singleton<GUIGroup>.Instance.IsSubShowed)
            {
                return;
            }

            this.m_SlideTouchBeganPos = (Vector2)(this.SceneCamera.ScreenToWorldPoint(Input.mousePosition) - this.SceneCamera.transform.position);
            this.m_CameraTouchBeganPos = (Vector2)this.SceneCamera.transform.localPosition;
        }
        else if (Input.GetMouseButton(0))
        {
            if (GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUI || Singleton<GUIGroup>.Instance.IsSubShowed)
            {
                return;
            }

            Vector2 clickedPosition = (Vector2)(this.SceneCamera.ScreenToWorldPoint(Input.mousePosition) - this.SceneCamera.transform.position);
            if (Vector2.Distance(this.m_SlideTouchBeganPos, clickedPosition) < ActiveMoveDistance)
            {
                return;
            }

            // Pressed at offset (100, 0) with the camera at x 10, now at (40, 0): distance is (60,
            // 0), so the target is x 70 before clamping.
            Vector2 distance = this.m_SlideTouchBeganPos - clickedPosition;
            float x = distance.x + this.m_CameraTouchBeganPos.x;
            float y = distance.y + this.m_CameraTouchBeganPos.y;

            MoveCamera(x, y);
        }
    }

    /// <summary>
    /// Returns the view edges around targetPosition in m_RegionOfMap's layout. An orthographic size
    /// of 384 at aspect 4:3 gives a 1024×768 view: −512, 384, 512, −384 around the origin.
    /// </summary>
    private Rect CalculateSizeOfView(Vector2 targetPosition)
    {
        float height = 2f * this.SceneCamera.orthographicSize;
        float width = height * this.SceneCamera.aspect;

        Vector2 topLeft = new Vector2(-width / 2, height / 2) + targetPosition;
        Vector2 bottomRight = new Vector2(width / 2, -height / 2) + targetPosition;

        return new Rect(topLeft.x, topLeft.y, bottomRight.x, bottomRight.y);
    }

    /// <summary>
    /// Pushes a proposed camera position back so the view's left and right edges stay inside the
    /// map. With map left −1024 and a 1024-wide view, x −700 puts the view's left at −1212, so x
    /// moves 188 to −512. All tests use the rect computed before any shift.
    /// </summary>
    public Vector3 GetVaildPosition(Vector3 position)
    {
        Vector3 result = position;

        Rect size = CalculateSizeOfView(result);
        if (this.m_RegionOfMap.x > size.x)
        {
            result.x += this.m_RegionOfMap.x - size.x;
        }

        if (this.m_RegionOfMap.width < size.width)
        {
            result.x -= size.width - this.m_RegionOfMap.width;
        }

        if (this.m_RegionOfMap.y < size.y - this.Margin.y)
        {
            result.y -= size.y - this.Margin.y - this.m_RegionOfMap.y;
        }

        if (this.m_RegionOfMap.height > size.height + this.Margin.height)
        {
            result.y += this.m_RegionOfMap.height - (size.height + this.Margin.height);
        }

        return result;
    }

    public void MoveCamera(float x, float y)
    {
        Vector3 vaildPosition = GetVaildPosition(new Vector3(x, y, 0));
        // Keeps the camera's depth; only x and y are clamped.
        vaildPosition.z = SceneCamera.transform.localPosition.z;
        SceneCamera.transform.localPosition = vaildPosition;
    }

    private void OnDrawGizmos()
    {
        if (this.SceneCamera != null)
        {
            Rect size = CalculateSizeOfView(this.SceneCamera.transform.position);
            Gizmos.DrawSphere(new Vector2(size.x, size.y), 50);
            Gizmos.DrawSphere(new Vector2(size.width, size.height), 50);
        }
    }

    public virtual void MoveLeft()
    {
    }

    public virtual void MoveForwad()
    {
    }

    public virtual void MoveRight()
    {
    }

    /// <summary>
    /// Uses the first navigation entry for the current scene whose Source equals the current
    /// source; a null or empty current source also matches a null or empty Source. X, Y and
    /// Direction are stored and saved before loading. If nothing matches, nothing happens.
    /// </summary>
    public virtual void Exit()
    {
        List<NavigationData> list = MasterDatas.Navigations[Singleton<Navigation>.Instance.CurrentScene];
        for (int i = 0; i < list.Count; i++)
        {
            NavigationData navigation = list[i];
            bool emptySource = string.IsNullOrEmpty(Singleton<Navigation>.Instance.CurrentSource);
            if ((emptySource && string.IsNullOrEmpty(navigation.Source)) ||
                (Singleton<Navigation>.Instance.CurrentSource == navigation.Source))
            {
                Singleton<Navigation>.Instance.CurrentX = navigation.X;
                Singleton<Navigation>.Instance.CurrentY = navigation.Y;
                Singleton<Navigation>.Instance.CurrentDirection = navigation.Direction;

                Persistence.SetValue(SaveKeys.CurrentX, Singleton<Navigation>.Instance.CurrentX);
                Persistence.SetValue(SaveKeys.CurrentY, Singleton<Navigation>.Instance.CurrentY);
                Persistence.SetValue(SaveKeys.CurrentDirection, Singleton<Navigation>.Instance.CurrentDirection);
                Persistence.Save();

                // Quick entries switch at once; the others load inside the fade callback.
                if (navigation.IsQuick)
                {
                    if (!string.IsNullOrEmpty(navigation.Sound))
                    {
                        GameManager.Sound.PlaySE(navigation.Sound);
                    }

                    GameController.Instance.GoToSceneQuick(navigation.To, navigation.Source2);
                }
                else
                {
                    if (!string.IsNullOrEmpty(navigation.Sound))
                    {
                        GameManager.Sound.PlaySE(navigation.Sound);
                    }

                    Singleton<GUIGroup>.Instance.Fade(delegate
                    {
                        GameController.Instance.LoadScene(navigation.To, navigation.Source2);
                    });
                }

                break;
            }
        }
    }

    private ECEvent GetECEventByFlag(ECEventFlags flag)
    {
        var events = this.GetComponentsInChildren<ECEvent>(true);
        for (int i = 0; i < events.Length; i++)
        {
            if (events[i].Flag == flag.ToString())
            {
                return events[i];
            }
        }

        return null;
    }
}
