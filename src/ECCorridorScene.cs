/*
 * Shows a first-person corridor view on a square grid. A parent object holds the grid cell and the
 * facing, and the camera under it takes only the drag-to-look pitch and yaw. Initialize places the
 * parent from the Navigation singleton's cell and direction, and a delayed coroutine then unlocks
 * the game and initializes the child events. Update turns mouse drags into clamped look rotation
 * and short taps into raycast touches on events. MoveLeft, MoveRight and MoveForwad ask Navigation
 * for the next state and animate the parent with iTween, while IsRotating and IsMoveLock block
 * overlapping moves.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IsRotating is set by the two turn methods and cleared in OnRotateCompleted. IsMoveLock is set by
/// a forward step and cleared by Update after CanMoveTime seconds.
/// </summary>
public class ECCorridorScene : ECScene
{
    /// <summary>
    /// 标识是否正在旋转。
    /// </summary>
    public bool IsRotating = false;

    /// <summary>
    /// 方向的初始欧拉角度。
    /// </summary>
    public Vector3 beginEulerAngles;

    /// <summary>
    /// 拖动时上一次的触摸位置。
    /// </summary>
    public Vector3 preveiwPosition;

    /// <summary>
	/// 摄像机的父物体
	/// </summary>
	public GameObject SceneCameraParent;

    /// <summary>
    /// 水平旋转角度
    /// </summary>
    public float HorizontalAngle = 30f;
    /// <summary>
    /// 垂直旋转角度
    /// </summary>
    public float VerticalAngle = 50f;

    /// <summary>
    /// 摄像机移动中
    /// </summary>
    public bool IsOperating = false;

    /// <summary>
    /// 移动锁
    /// </summary>
    public bool IsMoveLock = false;

    /// <summary>
    /// 移动计时
    /// </summary>
    public float CurrentMoveTime = 0f;

    /// <summary>
    /// 摄像机高度
    /// </summary>
    private float CameraHeight = 160f;

    /// <summary>
    /// 移动锁时间
    /// </summary>
    public float CanMoveTime = 0.3f;
    /// <summary>
    /// 初始化。
    /// </summary>
    public override void Initialize(bool quick)
    {
        // GetComponentInChildren takes the first active match of each layer type under this scene.
        BackgroundLayer = GetComponentInChildren<ECBackgroundLayer>();
        EventLayer = GetComponentInChildren<ECEventLayer>();

        EventLayer.transform.localPosition = Vector3.back * 100.0f;

        // The parent carries position and facing, while the camera itself only gets a local look
        // rotation, so turns and drags act on different transforms.
        SceneCameraParent = new GameObject();
        SceneCameraParent.name = "SceneCameraParent";

        SceneCameraParent.transform.SetParent(transform);
        SceneCameraParent.transform.localPosition = Vector3.zero;

        // Facing maps to parent yaw as Forward 0, Right 90, Back 180 and Left 270. MoveLeft and
        // MoveRight read back this same table, and any other direction leaves the yaw at 0.
        if (Navigation.Instance.CurrentDirection == Directions.Forward)
        {
            SceneCameraParent.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else if (Navigation.Instance.CurrentDirection == Directions.Back)
        {
            SceneCameraParent.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else if (Navigation.Instance.CurrentDirection == Directions.Left)
        {
            SceneCameraParent.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else if (Navigation.Instance.CurrentDirection == Directions.Right)
        {
            SceneCameraParent.transform.localEulerAngles = new Vector3(0, 90, 0);
        }

        SceneCamera = GameManager.Instantiate<Camera>(SceneCameraPrefab);
        // The prefab's child Light is captured here, inactive ones included, so that it can be
        // moved onto the Stalker object below.
        var oldSceneLight = SceneCamera.GetComponentInChildren<Light>(true);
        SceneCamera.transform.SetParent(SceneCameraParent.transform);
        SceneCamera.transform.localPosition = Vector3.zero;
        SceneCameraParent.gameObject.SetLayer(gameObject.layer, true);

        SceneCamera.transform.localRotation = Quaternion.identity;

        // Cells are 300 units wide and the grid is centred on the origin. For GridX = 4, OffsetX =
        // 1200 / -2 + 150 = -450, so column 0 sits at x = -450 and column 3 at 450. Rows run along
        // negative z: with GridY = 4, row 0 is at z = 450 and row 3 at z = -450. MoveForwad
        // repeats this formula, so both copies must change together.
        var GridWidth = 300;
        var floorData = MasterDatas.Floors[Navigation.Instance.CurrentFloor];
        var GridX = floorData.GridX;
        var GridY = floorData.GridY;

        var Spacing = 0;
        var OffsetX = (GridWidth * GridX + Spacing * (GridX - 1)) / -2 + GridWidth / 2;
        var OffsetY = (GridWidth * GridY + Spacing * (GridY - 1)) / -2 + GridWidth / 2;

        // CameraHeight fixes the eye height at 160; only x and z depend on the cell.
        SceneCameraParent.transform.localPosition = new Vector3(Navigation.Instance.CurrentX * GridWidth + OffsetX, CameraHeight, -Navigation.Instance.CurrentY * GridWidth - OffsetY);
        if (Music != null)
        {
            GameManager.Sound.PlayBGM(Music.name, 3);
        }

        // The light leaves the camera for a separate object whose Stalker has the camera as Target
        // and starts at the camera's world pose. Zeroing the light's local pose afterwards puts it
        // exactly on that object.
        GameObject go = new GameObject();
        go.transform.SetParent(transform);
        oldSceneLight.transform.SetParent(go.transform);

        var stalker = go.AddComponent<Stalker>();
        stalker.name = "Stalker";
        stalker.Target = SceneCamera.gameObject;
        stalker.transform.position = SceneCamera.transform.position;
        stalker.transform.rotation = SceneCamera.transform.rotation;
        oldSceneLight.transform.localPosition = Vector3.zero;
        oldSceneLight.transform.localRotation = Quaternion.identity;

        // The events are not initialized here; the coroutine does it one second later.
        StartCoroutine(InitializeCoroutine2());
    }

    public System.Collections.IEnumerator InitializeCoroutine2()
    {
        // After one second the controller is unlocked, which ends Update's early return on IsLock.
        // Only then are the events initialized.
        yield return new WaitForSeconds(1.0f);

        GameController.Instance.UnLock();

        // The true argument includes inactive children, so each ECEvent under the scene gets
        // Initialize whatever its active state.
        var events = transform.GetComponentsInChildren<ECEvent>(true);

        for (int i = 0; i < events.Length; i++)
        {
            events[i].Initialize();
        }
    }

    /// <summary>
    /// The override has an empty body, so no base Start logic runs and setup happens only through
    /// Initialize.
    /// </summary>
    public override void Start()
    {

    }

    protected override void Update()
    {
        // The order is lock check, move-lock timer, press, hold, then release. A press and the
        // first hold run in the same frame, so the first drag delta is zero.
        if (GameController.Instance.IsLock)
        {
            return;
        }
        if (IsMoveLock)
        {
            // With CanMoveTime 0.3, MoveForwad accepts input again about 0.3 s of unlocked frames
            // after a step.
            this.CurrentMoveTime += Time.deltaTime;
            if (this.CurrentMoveTime >= CanMoveTime)
            {
                IsMoveLock = false;
                this.CurrentMoveTime = 0f;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (IsRotating)
            {
                // This return ends the whole Update for the frame, not only the press handling.
                return;
            }
            //点击UI
            if (GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUI ||
                 Singleton<GUIGroup>.Instance.IsSubShowed)
            {
                return;
            }

            // The press point is in UI-camera world space. The same space is used for the drag
            // deltas and for the tap-distance test on release.
            m_TouchBeganPos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);

            preveiwPosition = m_TouchBeganPos;
            beginEulerAngles = SceneCamera.transform.localEulerAngles;

            // localEulerAngles reports 0..360, so angles above 180 are shifted into -180..180
            // before clamping. For example, 350 becomes -10, which lies inside ±HorizontalAngle
            // instead of far above it.
            if (beginEulerAngles.y > 180)
            {
                beginEulerAngles.y -= 360f;
            }

            if (beginEulerAngles.x > 180)
            {
                beginEulerAngles.x -= 360f;
            }
            IsOperating = true;
        }

		if (Input.GetMouseButton(0))
		{
			// A hold without an accepted press, one blocked by rotation or UI, leaves IsOperating
			// false and is ignored.
			if (!IsOperating)
			{
				return;
			}

            var newPos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);

            // Each frame's delta is taken against the previous frame's point and scaled by 0.3.
            // Yaw adds deltaPos.x and pitch subtracts deltaPos.y: with yaw at -10, a deltaPos.x of
            // 50 gives 40, which is clamped to HorizontalAngle 30.
            var deltaPos = (preveiwPosition - newPos) * 0.3f;

			SceneCamera.transform.localEulerAngles = new Vector3(Mathf.Clamp(beginEulerAngles.x - deltaPos.y, -VerticalAngle, +VerticalAngle), Mathf.Clamp(beginEulerAngles.y + deltaPos.x, -HorizontalAngle, +HorizontalAngle), SceneCamera.transform.localEulerAngles.z);
		
            // The applied angle is read back and renormalized, so the next frame builds on the
            // clamped value, not the unclamped one.
            beginEulerAngles = SceneCamera.transform.localEulerAngles;

            if (beginEulerAngles.y > 180)
            {
                beginEulerAngles.y -= 360f;
            }

            if (beginEulerAngles.x > 180)
            {
                beginEulerAngles.x -= 360f;
            }

            preveiwPosition = newPos;
        }
        else
        {
            // When the button is not held, IsOperating is cleared, so a later hold needs a fresh
            // press.
            IsOperating = false;
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (IsRotating)
            {
                return;
            }
            if (GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUI ||
                 Singleton<GUIGroup>.Instance.IsSubShowed)
            {
                return;
            }
            Vector2 touchCurrentPos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);

            // Only a release within ActiveMoveDistance of the press counts as a tap; longer
            // movements were drags.
            if (Vector2.Distance(touchCurrentPos, m_TouchBeganPos) < ActiveMoveDistance)
            {
                // With the flashlight off, a tap only posts a text message and never reaches the
                // raycast.
                if (!PlayerDatas.Instance.IsFlashLightOn)
                {
                    NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_COMMON_01.ToString());
                    return;
                }
                Ray ray = SceneCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit rHit;
                // Hits are limited to the camera's cullingMask. The hit collider's own object must
                // carry ECTouchEvent, since a component on a parent is not found.
                if (Physics.Raycast(ray, out rHit, float.MaxValue, SceneCamera.cullingMask))
                {
                    var touchEvent = rHit.collider.gameObject.GetComponent<ECTouchEvent>();

                    if (touchEvent != null)
                    {
                        var Dis = Vector3.Distance(touchEvent.transform.position, SceneCameraParent.transform.position);

                        Debug.Log("Dis:" + Dis);
                        // Events more than 600 units from the camera parent, two 300-unit cells,
                        // are ignored.
                        if (Dis > 600f)
                        {
                            return;
                        }

                        var check = touchEvent.GetComponent<CheckNavigation>();

                        if (check != null)
                        {
                            // The facing must always equal Direction, and an X or Y of -1 is a
                            // wildcard. For example, X = 2, Y = -1, Direction Forward accepts any
                            // row in column 2 while facing Forward.
                            if (check.X == -1 && check.Y == -1)
                            {
                                if (Navigation.Instance.CurrentDirection != check.Direction)
                                {
                                    return;
                                }
                            }
                            else if(Navigation.Instance.CurrentDirection != check.Direction ||
                                (check.X != -1 && Navigation.Instance.CurrentX != check.X) ||
                                (check.Y != -1 && Navigation.Instance.CurrentY != check.Y))
                            {
                                return;
                            }
                        }

                        touchEvent.OnTouch();
                    }
                }
            }
        }
    }

    private void OnMoveCompleted()
    {
		SceneCameraParent.transform.SetX(0);
    }

    private void OnRotateCompleted()
	{
        // This is called by iTween, by name, when a turn ends. Rounding the yaw removes small
        // tween drift so the next turn reads a value inside the ±10 degree windows. Clearing
        // IsRotating re-enables turns and taps.
        var euler = SceneCameraParent.transform.localEulerAngles;
        euler.y = Mathf.Round(euler.y);
        SceneCameraParent.transform.localEulerAngles = euler;

        IsRotating = false;

        NotificationCenter.Instance.PostNotification("SCENE_CAMERA_ROTATED", this);
    }

    public override void MoveLeft()
    {
        if (IsRotating)
        {
            return;
        }
        if (!PlayerDatas.Instance.IsFlashLightOn)
        {
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_COMMON_02.ToString());
            return;
        }

        // The parent yaw, with ±10 degree tolerance, maps to the facing after a left turn: 90
        // (Right) to Forward, 180 (Back) to Right, 270 (Left) to Back, and near 0 or 360 (Forward)
        // to Left.
        var RY = SceneCameraParent.gameObject.transform.localEulerAngles.y;

        if (RY > 80 && RY < 100)
        {
            Navigation.Instance.Rotate(Directions.Forward);
            Debug.Log("RY:" + RY + " Dir:" + Directions.Forward);
        }
        else if (RY > 170 && RY < 190)
        {
            Navigation.Instance.Rotate(Directions.Right);
            Debug.Log("RY:" + RY + " Dir:" + Directions.Right);
        }
        else if (RY > 260 && RY < 280)
        {
            Navigation.Instance.Rotate(Directions.Back);
            Debug.Log("RY:" + RY + " Dir:" + Directions.Back);
        }
        else if ((RY >= 0 && RY < 10) || (RY > 350 && RY <= 360))
        {
            Navigation.Instance.Rotate(Directions.Left);
            Debug.Log("RY:" + RY + " Dir:" + Directions.Left);
        }

        // The message carries Navigation's direction as read after Rotate.
        NotificationCenter.Instance.PostNotification("SCENE_CAMERA_ROTATING", Navigation.Instance.CurrentDirection);

        IsRotating = true;

        // The parent turns -90 degrees of yaw over one second while the camera's look offset eases
        // back to zero in parallel. OnRotateCompleted runs on this object when the parent tween
        // ends.
        iTween.RotateAdd(SceneCameraParent.gameObject, iTween.Hash("y", -90, "islocal", true, "time", 1, "oncompletetarget", gameObject, "oncomplete", "OnRotateCompleted"));
		iTween.RotateTo(SceneCamera.gameObject, iTween.Hash("rotation", Vector3.zero, "islocal", true, "time", 1));
    }

    public override void MoveForwad()
    {
        if (this.IsMoveLock)
        {
            return;
        }
        if (!PlayerDatas.Instance.IsFlashLightOn)
        {
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_COMMON_02.ToString());
            return;
        }
        // Forward returns a code. A 1 steps into the next cell, 8 and 9 lead to the Upstairs and
        // Downstairs transition, and 18 posts a roof message; any other value does nothing.
        var code = Navigation.Instance.Forward();

        if (code == 1)
        {
            IsMoveLock = true;
            this.CurrentMoveTime = 0;
            var GridWidth = 300;
            var floorData = MasterDatas.Floors[Navigation.Instance.CurrentFloor];
            var GridX = floorData.GridX;
            var GridY = floorData.GridY;

            var Spacing = 0;
            var OffsetX = (GridWidth * GridX + Spacing * (GridX - 1)) / -2 + GridWidth / 2;
            var OffsetY = (GridWidth * GridY + Spacing * (GridY - 1)) / -2 + GridWidth / 2;

            // This uses the same cell-to-position formula as Initialize, with Navigation's
            // coordinates as read after Forward, over a one-second tween.
            iTween.MoveTo(SceneCameraParent.gameObject, iTween.Hash("position", new Vector3(Navigation.Instance.CurrentX * GridWidth + OffsetX, CameraHeight, -Navigation.Instance.CurrentY * GridWidth - OffsetY), "islocal", true, "time", 1));
            iTween.RotateTo(SceneCamera.gameObject, iTween.Hash("rotation", Vector3.zero, "islocal", true, "time", 1));
            GameManager.Sound.PlaySE(Sounds.se_ashioto);
            NotificationCenter.Instance.PostNotification("SCENE_CAMERA_MOVED", this);
        }
        else if (code == 8 || code == 9)
        {
            var navigations = MasterDatas.Navigations[Navigation.Instance.CurrentScene];
            // The lookup key is X, Y and the code joined as strings, so X = 2, Y = 3, code 9 gives
            // "239". The first NavigationData of the current scene with that Source starts the
            // transition; with no match nothing happens.
            var source = Navigation.Instance.CurrentX.ToString() + Navigation.Instance.CurrentY.ToString() + code.ToString();

            foreach (NavigationData data in navigations)
            {
                if (data.Source == source)
                {
                    StartCoroutine(MoveCoroutine(data, code));
                    return;
                }
            }
        }
        else if (code == 18)
        {
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_ROOF.ToString());
        }
    }

    /// <summary>
    /// The controller is locked and stays locked through the scene change. After the 3 s stair
    /// animation, the destination cell and facing are written to Navigation and saved before
    /// GoToScene.
    /// </summary>
    System.Collections.IEnumerator MoveCoroutine(NavigationData data, int code)
    {
        //开始后一直锁定，直到最后加载新场景
        GameController.Instance.Lock();

        GameManager.Sound.PlaySE(Sounds.se_kaidan);

        if (code == 9)
        {
            GameController.Instance.CurrentScene.SceneCamera.gameObject.GetComponent<Animation>().Play("Downstairs");
        }
        else if (code == 8)
        {
            GameController.Instance.CurrentScene.SceneCamera.gameObject.GetComponent<Animation>().Play("Upstairs");
        }

        yield return new WaitForSeconds(3f);

        Navigation.Instance.CurrentX = data.X;
        Navigation.Instance.CurrentY = data.Y;
        Navigation.Instance.CurrentDirection = data.Direction;

        Persistence.SetValue(SaveKeys.CurrentX, Navigation.Instance.CurrentX);
        Persistence.SetValue(SaveKeys.CurrentY, Navigation.Instance.CurrentY);
        Persistence.SetValue(SaveKeys.CurrentDirection, Navigation.Instance.CurrentDirection);
        Persistence.Save();

        var toScene = data.To;

        // Going down into b1door is redirected to b1door2 once LK_SCRAP_ONOPHOTO has left Initlize
        // and item_block_1 through item_block_4 are all held.
        if (code == 9 && toScene == "b1door")
        {
            var flagStatus = FlagManager.Instance.GetFlagStatus(ECEventFlags.LK_SCRAP_ONOPHOTO);

            if (flagStatus != EventFlagStatus.Initlize && 
                Singleton<ItemManager>.Instance.ContainsItem("item_block_1") &&
                Singleton<ItemManager>.Instance.ContainsItem("item_block_2") &&
                Singleton<ItemManager>.Instance.ContainsItem("item_block_3") &&
                Singleton<ItemManager>.Instance.ContainsItem("item_block_4"))
            {
                toScene = "b1door2";
            }
        }

        GameController.Instance.GoToScene(toScene, string.Empty);
    }

    public override void MoveRight()
    { 
        if (!PlayerDatas.Instance.IsFlashLightOn)
        {
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_COMMON_02.ToString());
            return;
        }

        if (IsRotating)
        {
            return;
        }

        var RY = SceneCameraParent.gameObject.transform.localEulerAngles.y;

        if (RY > 80 && RY < 100)
        {
            Navigation.Instance.Rotate(Directions.Back);
            Debug.Log("RY:" + RY + " Dir:" + Directions.Back);
        }
        else if (RY > 170 && RY < 190)
        {
            Navigation.Instance.Rotate(Directions.Left);
            Debug.Log("RY:" + RY + " Dir:" + Directions.Left);
        }
        else if (RY > 260 && RY < 280)
        {
            Navigation.Instance.Rotate(Directions.Forward);
            Debug.Log("RY:" + RY + " Dir:" + Directions.Forward);
        }
        else if ((RY >= 0 && RY < 10) || (RY > 350 && RY <= 360))
        {
            Navigation.Instance.Rotate(Directions.Right);
            Debug.Log("RY:" + RY + " Dir:" + Directions.Right);
        }

        NotificationCenter.Instance.PostNotification("SCENE_CAMERA_ROTATING", Navigation.Instance.CurrentDirection);

        IsRotating = true;

        iTween.RotateAdd(SceneCameraParent.gameObject, iTween.Hash("y", 90, "islocal", true, "time", 1, "oncompletetarget", gameObject, "oncomplete", "OnRotateCompleted"));
        iTween.RotateTo(SceneCamera.gameObject, iTween.Hash("rotation", Vector3.zero, "islocal", true, "time", 1));
    }
}
