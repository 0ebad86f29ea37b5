/*
 * Drives a 2D orthographic camera over a map from touch or mouse input. Each Update first runs
 * CheckPinch, which zooms by changing orthographicSize and pans around the pinch midpoint. When no
 * pinch is active, PinchOverLimitCheck eases the size back inside its limits, and CheckSlide drags
 * the camera with one finger or the left mouse button. Every move goes through MoveCamera and the
 * PositionOfView setter, which clamps the view to RegionOfMap via GetVaildPosition. Rectangles
 * here hold corner coordinates (left, top, right, bottom) in the x, y, width and height slots
 * rather than a size.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
	/// <summary>
	/// Current gesture; CheckSlide treats any state other than Slide as a new touch, so ending a
	/// pinch (Ready) makes the next slide re-anchor.
	/// </summary>
	public enum TouchState
	{
		Ready,
		Pinch,
		Slide,
	}

	/// <summary>
	/// Upper limit for Camera.orthographicSize; a pinch may overshoot it by PinchTolerance, and
	/// PinchOverLimitCheck eases it back after release.
	/// </summary>
	public float  m_PinchMax					= 700.0f;       // カメラを引く最大限界
	public float  m_PinchMin					= 400.0f;         // カメラを近づける最大限界
	/// <summary>
	/// Overshoot allowed past either limit while pinching; with the defaults the size stays between
	/// 380 and 720 during a pinch.
	/// </summary>
	public float  PinchTolerance				= 20.0f;         // ピンチの時の余裕遊び
	/// <summary>
	/// Divisor for each change in finger distance; 2 would halve the zoom speed.
	/// </summary>
	public float  m_PinchSmooth					= 1.0f;        // ピンチアウトする速度
	public float  m_CameraCenterPos;
	public Camera Camera;
	/// <summary>
	/// Map bounds as left, top, right, bottom, built in Start from TextureSize and centred on the
	/// origin.
	/// </summary>
	public Rect   RegionOfMap;
	/// <summary>
	/// Last view rectangle computed by GetVaildPosition, in the same corner layout.
	/// </summary>
	public Rect   rect;

	// ZOOME
	public bool   IsLocal;
	/// <summary>
	/// When set, Update does nothing.
	/// </summary>
	public bool   IsLock;
	
	private TouchState m_state = TouchState.Ready;
	/// <summary>
	/// Finger distance in pixels at the last zoom step, never below 1.
	/// </summary>
	private float backDist;         // 前回のピンチアウトとの間隔

	// SLIDE
	private Vector2 m_SlideTouchBeganPos;
	private Vector2 m_SlideTouchNowPos;
	private Vector2 m_SlideTouchOldNowPos;
	private Vector3 m_CameraTouchBeganPos;
	/// <summary>
	/// True while CheckPinch sees two touches or Fire2; it blocks both sliding and the limit
	/// easing.
	/// </summary>
	private bool    m_PinchFlag = false;
	/// <summary>
	/// Stays true until a slide frame moves more than 1.0 units; if it is still true on release,
	/// the fling speed is discarded.
	/// </summary>
	private bool    m_OthersTouchFlag = false;
	public  float   m_Reverb_X = 0;      // スライドスピード
	public  float   m_Reverb_Y = 0;      // スライドスピード
	/// <summary>
	/// Divisor for the fling speed; each slow frame adds 1000 to it.
	/// </summary>
	public	int     m_TouchMoveCount;    // タッチカウント(スライドスピード計算)
	private int 	m_TouchStayCount;    // タッチカウント(スライドスピード計算)
	public	float   m_ReverbRate = 0.9f; // 徐々に減衰させるレート
	/// <summary>
	/// Dead zone in world units, measured from where the touch started.
	/// </summary>
	private	float   ActiveMoveDistance = 20.0f; // これ以下の移動量の場合は有効判定しない
	//
	private Vector3 m_PrevInputPosition;
	/// <summary>
	/// Static, so clearing it stops input on every MapController; Start sets it back to true.
	/// </summary>
	public static bool m_TouchableFlag = true;
	
	private Vector3 beganDistancePos;	// ピンチ時の指はじめ位置情報保存用
	private Vector3 moveDistancePos;	// ピンチ時の移動時指位置情報保存用
	private Vector3 beganCameraPos;		// ピンチ時のカメラ位置保存用
	
	public Vector2 TextureSize;

	public  bool EnablePinch;

	// ===============================================

	public Rect RegionOfView;

	private Vector3 positionOfView = Vector3.zero;
	
	void Start()
	{
		m_TouchableFlag = true;
		// For a TextureSize of 2000 by 1000 this gives left -1000, top 500, right 1000, bottom
		// -500.
		RegionOfMap = new Rect(TextureSize.x / -2.0f, TextureSize.y / 2.0f, TextureSize.x / 2.0f, TextureSize.y / -2.0f);
	}

	void Update()
	{
		if (IsLock) return;
		if (m_TouchableFlag == false) return;

		// Pinch runs first so that its flag can suppress sliding in the same frame.
		if(EnablePinch)
		{
			CheckPinch();
			if(m_PinchFlag == false)
				PinchOverLimitCheck();
		}
		if(m_PinchFlag == false) CheckSlide();
	}
	
	// --------------------------------
	// PINCH
	// --------------------------------
	public void CheckPinch()
	{
		// Fire2 lets a mouse emulate a pinch.
		if (Input.touchCount != 2 && !Input.GetButton("Fire2"))
		{
			m_PinchFlag = false;
			return;
		}
		m_PinchFlag = true;
		
		TouchPhase fingerOne_Phase = TouchPhase.Canceled;
		Vector3    fingerOne_Pos = Vector3.zero;
		Vector3    fingerTwo_Pos = Vector3.zero;
		if (Input.touchCount > 1)
		{
			// The two touch phases merge with Began taking priority over Ended, and Ended over
			// Moved. If neither touch began, ended or moved, the phase stays Canceled and the
			// switch below does nothing.
			if(Input.GetTouch(0).phase == TouchPhase.Began
				|| Input.GetTouch(1).phase == TouchPhase.Began)
				fingerOne_Phase = TouchPhase.Began;
			else if(Input.GetTouch(0).phase == TouchPhase.Ended
					|| Input.GetTouch(1).phase == TouchPhase.Ended)
				fingerOne_Phase = TouchPhase.Ended;
			else if(Input.GetTouch(0).phase == TouchPhase.Moved
					|| Input.GetTouch(1).phase == TouchPhase.Moved)
				fingerOne_Phase = TouchPhase.Moved;
			
			fingerOne_Pos = Input.GetTouch(0).position;
			fingerTwo_Pos = Input.GetTouch(1).position;
		}else {
			if (Input.GetMouseButtonDown(0))
			{
				fingerOne_Phase = TouchPhase.Began;
				m_PrevInputPosition = Input.mousePosition;
			}else if(m_PrevInputPosition != Input.mousePosition && Input.GetMouseButton(0))
			{
				fingerOne_Phase = TouchPhase.Moved;
			}else if(Input.GetMouseButtonUp(0) || Input.GetButtonUp("Fire2"))
				fingerOne_Phase = TouchPhase.Ended;
			// In mouse emulation one finger sits at the screen centre and the other at the cursor,
			// so moving the cursor away from the centre zooms in.
			fingerOne_Pos = new Vector3(Screen.width / 2.0f , Screen.height / 2.0f);
			fingerTwo_Pos = Input.mousePosition;
		}

		switch(fingerOne_Phase)
		{
			// ピンチ開始
			case TouchPhase.Began:
				// ピンチ開始宣言
				m_state = TouchState.Pinch;
				// 初期化 指の間隔
				backDist = Vector2.Distance(fingerOne_Pos, fingerTwo_Pos);
				// 指のの距離を初期化
				if(backDist < 1)
				{
					backDist = 1;
				}

				// World offset of the finger midpoint from the camera. It is stored with the
				// camera position so that later moves pan relative to the start of the gesture.
				beganDistancePos = Camera.ScreenToWorldPoint(new Vector3((fingerOne_Pos.x + fingerTwo_Pos.x)/ 2.0f ,(fingerOne_Pos.y + fingerTwo_Pos.y) / 2.0f ,0)) - Camera.transform.position;
				beganCameraPos = Camera.transform.position;
				break;
			
			// ピンチ中
			case TouchPhase.Moved:
				// 前回は指の間隔を今回の値にする
				float now_dis = Vector2.Distance(fingerOne_Pos, fingerTwo_Pos);
				if(now_dis < 1)
				{
					now_dis = 1;
				}
				// 前回のピンチの差
				float d = (backDist - now_dis) / this.m_PinchSmooth;
				// ピンチしている 最後のタッチからリリースようにしないと、ピンチのスライド・ドラッグをおこなった時にカメラが引いて行くように見えてしまう
				if (d != 0)
				{
					// Spreading the fingers gives a negative d and a smaller size, which zooms in.
					// For example, backDist 200, now_dis 250 and smooth 1 give d = -50, and a size
					// of 500 moves halfway toward 450, ending at 475.
					float sizeAfterPinch = Camera.orthographicSize + d;
					Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, sizeAfterPinch, 0.5f);
					// The clamp tests the full target rather than the halfway value, so the size
					// is pinned to max plus tolerance, or min minus tolerance, as soon as the
					// target reaches either bound.
					if(sizeAfterPinch >= m_PinchMax + PinchTolerance)
					{
						Camera.orthographicSize = m_PinchMax + PinchTolerance;
					}
					else if(sizeAfterPinch <= m_PinchMin - PinchTolerance)
					{
						Camera.orthographicSize = m_PinchMin - PinchTolerance;
					}
					// Updated only when the distance changed.
					backDist = now_dis;
				}

				// ピンチした中心位置で移動もやっちゃう
				moveDistancePos = Camera.ScreenToWorldPoint(new Vector3((fingerOne_Pos.x + fingerTwo_Pos.x)/ 2.0f ,(fingerOne_Pos.y + fingerTwo_Pos.y) / 2.0f,0)) -Camera.transform.position;
				// The camera shifts opposite to the midpoint's drift from its starting offset,
				// measured from the camera position at the start of the pinch.
				Vector3 distance = new Vector3(beganDistancePos.x - moveDistancePos.x,
											   beganDistancePos.y - moveDistancePos.y,
											   beganDistancePos.z - moveDistancePos.z);
				Vector3 pinchposition = new Vector3(beganCameraPos.x + distance.x,
													beganCameraPos.y + distance.y,
													beganCameraPos.z);
				float mapX = pinchposition.x;
				float mapY = pinchposition.y;
				MoveCamera (mapX,mapY);

				break;

			// ピンチ終了
			case TouchPhase.Ended:
				m_state = TouchState.Ready;
				m_PinchFlag = false;
				// Clears the fling speed so that no inertia follows a pinch.
				m_Reverb_X = 0;
				m_Reverb_Y = 0;
				break;
		}


	}

	private Rect CalculateSizeOfView(Vector3 targetPosition)
	{
		// The full view height is twice orthographicSize. For example, size 400 with aspect 1.5
		// gives 800 by 1200, so the rectangle spans 600 left and right and 400 up and down of
		// targetPosition.
		var y = 2 * Camera.orthographicSize;
		var x = y * Camera.aspect;

		var topLeftPosition = new Vector3(-x / 2, y / 2, 0) + targetPosition;
		var rightBottomPosition = new Vector3(x / 2, -y / 2, 0) + targetPosition;
		
		return new Rect(topLeftPosition.x, topLeftPosition.y, rightBottomPosition.x, rightBottomPosition.y);
	}
	
	// カメラサイズ制限の確認
	private void PinchOverLimitCheck()
	{

		// 最大・最小値の確認
		if(Camera.orthographicSize < m_PinchMin)
		{
			// Closes 20 percent of the remaining gap per frame, so the size approaches the limit
			// gradually.
			Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, m_PinchMin, 0.2f);
			// Reassigning the position runs the setter again, which re-clamps the camera for the
			// changed view size.
			PositionOfView = PositionOfView;
		}
		else if(Camera.orthographicSize > m_PinchMax)
		{
			Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, m_PinchMax, 0.2f);
			PositionOfView = PositionOfView;
		}
	
	}
	

	// --------------------------------
	// SLIDE
	// --------------------------------
	public void CheckSlide()
	{
		// 2本指は判定しない
		if (Input.touchCount > 1)	return;
		
		// タッチ情報の取得
		Vector3 mousePosition = Vector3.zero;
		TouchPhase fingerOne_Phase = TouchPhase.Canceled;
		// Any frame not already in Slide counts as the start of a touch, even without a fresh
		// press.
		if(Input.GetMouseButtonDown(0) || m_state != TouchState.Slide)// 最初のタッチ
		{
			fingerOne_Phase = TouchPhase.Began;
			mousePosition = Input.mousePosition;
		}else if(Input.GetMouseButton(0))// タッチ中! !!
		{
			fingerOne_Phase = TouchPhase.Moved;
			mousePosition = Input.mousePosition;
		}else if(Input.GetMouseButtonUp(0))// タッチ終了
			fingerOne_Phase = TouchPhase.Ended;

		// タッチ状態に応じて分岐
		if(fingerOne_Phase == TouchPhase.Began)
		{
			// 各変数の初期化
			m_SlideTouchBeganPos = Camera.ScreenToWorldPoint(mousePosition) - Camera.transform.position;	// マウス位置の保存
			m_CameraTouchBeganPos = Camera.transform.position;												// マップ（カメラ）位置の保存
			m_OthersTouchFlag = true;
			m_TouchMoveCount = 0;
			m_TouchStayCount = 0;
			m_Reverb_X = 0;
			m_Reverb_Y = 0;
			
			// SLIDE開始
			m_state = TouchState.Slide;
			
		}else if(fingerOne_Phase == TouchPhase.Moved)
		{
			// スライドスピード計算用の情報
			m_SlideTouchNowPos = Camera.ScreenToWorldPoint(mousePosition) - Camera.transform.position;	// マウス位置

			// 移動量が少ない場合は傾斜無し(Slideではない)
			if (Vector2.Distance(m_SlideTouchBeganPos, m_SlideTouchNowPos) < ActiveMoveDistance)
			{
				// Inside the dead zone the camera and the counters are left untouched.
				return;
			}
			
			// マウスの動作と同じように進行方向に動かす
			Vector2 moveVec = m_SlideTouchBeganPos - m_SlideTouchNowPos;
		    // The camera moves by the finger's displacement from its start, reversed, so the map
		    // follows the finger.
		    float mapX = moveVec.x + m_CameraTouchBeganPos.x;
		    float mapY = moveVec.y + m_CameraTouchBeganPos.y;
			MoveCamera (mapX,mapY);
			
			// スライドスピード計算用の情報
			m_TouchMoveCount++;
			// Both counters rise on each moving frame, and m_TouchStayCount keeps the true frame
			// count. A frame moving under 0.3 units adds 1000 to m_TouchMoveCount, which nearly
			// cancels the fling. A frame moving over 1.0 units restores it to the frame count. For
			// example, after 5 frames a slow frame makes it 1006, and a fast next frame resets it
			// to 7.
			m_TouchStayCount++;

			// 移動量が少ない場合はm_TouchMoveCountの数値を変えて、スライドスピードを遅くする
			if (Vector2.Distance(m_SlideTouchOldNowPos, m_SlideTouchNowPos) < 0.3f) m_TouchMoveCount += 1000;
			if (Vector2.Distance(m_SlideTouchOldNowPos, m_SlideTouchNowPos) > 1.0f)
			{
				m_OthersTouchFlag = false;
				if(m_TouchMoveCount > 1000) m_TouchMoveCount = m_TouchStayCount;
			}
			
			m_SlideTouchOldNowPos = m_SlideTouchNowPos;
			
		}else if(fingerOne_Phase == TouchPhase.Ended)
		{
			// 変数の初期化
			if(m_TouchMoveCount != 0)
			{
				// Fling speed is the whole drag displacement averaged over m_TouchMoveCount; 300
				// units over 10 frames gives 30 per UpdateReverb call.
				m_Reverb_X = (m_SlideTouchBeganPos.x - m_SlideTouchNowPos.x) / m_TouchMoveCount;
				m_Reverb_Y = (m_SlideTouchBeganPos.y - m_SlideTouchNowPos.y) / m_TouchMoveCount;
			}
			
			// 数値をリセット
			if(m_OthersTouchFlag)	// 値が保存されているとおかしな動作になる可能性があるのでリセット
			{
				// No frame moved more than 1.0 units, so the release carries no fling.
				m_Reverb_X = 0;
				m_Reverb_Y = 0;
			}
			
		}
	}
	
	// SLIDEスピードの更新処理(マップの減衰(フリック直後、カメラがだんだん減速)
	public void UpdateReverb()
	{
	
		// 次のマップ位置
		float mapX = 0;
		// Each call then decays both speeds by m_ReverbRate; with 0.9, a speed of 30 becomes 27
		// and then 24.3.
		float mapY = 0;
		// Uses localPosition as the base whatever IsLocal is.
		mapX = Camera.transform.localPosition.x + m_Reverb_X;
		mapY = Camera.transform.localPosition.y + m_Reverb_Y;
		
		// 移動処理
		if(m_Reverb_X != 0 && m_Reverb_Y != 0)
		{
			// Moves only when both speeds are nonzero.
			MoveCamera (mapX, mapY);
		}
		
		// スライドスピードを減衰する
		m_Reverb_X *= m_ReverbRate;
		m_Reverb_Y *= m_ReverbRate;
	}
	
	
	// マップ移動とマップ外処理
	public void MoveCamera(float x , float y)
	{
		// Keeps the camera's current local z, while x and y pass through the clamping setter.
		PositionOfView = new Vector3(x, y, Camera.transform.localPosition.z);
	}

	// 視野が制限する範囲内に移動するための座標を取得する
	public Vector3 GetVaildPosition(Vector3 position)
	{
		var calculatedPosition = position;

		rect = CalculateSizeOfView(calculatedPosition);
		
		// Each test pushes the view back inside one map edge. With map left -1000 and view left
		// -1100, the position moves 100 to the right. When the view is wider than the map, both
		// horizontal corrections are added, each measured against the unshifted rectangle.
		if (RegionOfMap.x > rect.x)
		{
			calculatedPosition.x += RegionOfMap.x - rect.x;
		}
		
		if (RegionOfMap.width < rect.width)
		{
			calculatedPosition.x -= rect.width - RegionOfMap.width;
		}
		
		// Vertical slots hold y as the top and height as the bottom, so a top above the map moves
		// the view down.
		if (RegionOfMap.y < rect.y)
		{
			calculatedPosition.y -= rect.y - RegionOfMap.y;
		}
	
		if (RegionOfMap.height > rect.height)
		{
			calculatedPosition.y += RegionOfMap.height - rect.height;
		}

		return calculatedPosition;
	}

	public Vector3 PositionOfView
	{
		get
		{
			if (IsLocal)
			{
				return Camera.transform.localPosition;
			}
			
			return Camera.transform.position;
		}
		set
		{
			// Clamps before writing, so every assignment, including reassigning the current value,
			// is corrected against RegionOfMap.
			value = GetVaildPosition(value);
			
			positionOfView.x = value.x;
			positionOfView.y = value.y;

			if (IsLocal)
			{
				// Only x and y come from the value; z stays the camera's own.
				positionOfView.z = Camera.transform.localPosition.z;
				Camera.transform.localPosition = positionOfView;
			}
			else
			{
				positionOfView.z = Camera.transform.position.z;
				Camera.transform.position = positionOfView;
			}
		}
	}

	private void OnDrawGizmos()
	{
		UpdateSizeOfView();

		// Marks the view's top-left and bottom-right corners in the editor.
		Gizmos.DrawSphere(new Vector3(RegionOfView.x, RegionOfView.y, 0), 50);
		Gizmos.DrawSphere(new Vector3(RegionOfView.width, RegionOfView.height, 0), 50);
	}

	private void UpdateSizeOfView()
	{
		RegionOfView = CalculateSizeOfView(Camera.transform.position);
	}
}
