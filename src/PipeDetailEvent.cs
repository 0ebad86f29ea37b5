/*
 * Runs a grid puzzle where the player turns pipe cells until pipes connect from a Start cell to
 * the required end cells; the file also holds a few small Unity behaviours. PipeDetailEventData
 * builds a GridX by GridY board of PipeDetailEventItem cells from a saved comma-separated layout
 * or the built-in Stage array, centres them under ItemParent, and flags which cells connect back
 * to the Start cell. Rotate(item) is the path for turning a cell: the cell steps to its next type,
 * links are recomputed, the whole layout is copied into Datas and persisted, then Check tests six
 * fixed cells. Solving the board, or calling Unlock with byCoin, runs coroutines that lock input,
 * optionally animate each cell to its answer type, set completion flags and close the view.
 */
using System.Collections;
using System.Collections.Generic;
using Evlevio;
using Evlevio.Tweenetto;
using UnityEngine;
using System.Linq;
public class PipeDetailEventData : ECDetailEventData
{
	/// <summary>
	/// The board is GridX columns by GridY rows, and every flat index in this class is x + GridX *
	/// y, so with 8 columns index 15 is column 7, row 1.
	/// </summary>
	public int GridX=8;
	public int GridY=8;
	public float GridSize=50;
	public PipeDetailEventItem ItemPrefab;
	public Transform ItemParent;
	public Sprite[] PipeSprites;
	public float Space;
	/// <summary>
	/// StartX and StartY are recomputed in OnCreate to centre the board, so any value set
	/// beforehand is overwritten.
	/// </summary>
	public float StartX;
	public float StartY;
	public bool IsCompleted;
	public PipeDetailEventItem StartItem;
	/// <summary>
	/// Cells are stored in the same row-major order as Datas, so Items[y * GridX + x] is the cell
	/// at (x, y); FindLinkItem, Check and UnlockCoroutine index it directly.
	/// </summary>
	public List<PipeDetailEventItem> Items;
	/// <summary>
	/// Current layout as integer type values, refreshed from Items after each player rotation and
	/// serialized by SaveGame.
	/// </summary>
	int[] Datas;
	
	/// <summary>
	/// Default row-major 8x8 layout used when nothing is saved; each value is cast to
	/// PipeDetailEventItemTypes. OnCreate assigns this array to Datas by reference, so later writes
	/// to Datas also change it.
	/// </summary>
	int[] Stage = new int[]
	{
		0,0,0,3,0,0,0,0,
		2,6,7,6,8,6,8,3,
		0,4,4,5,4,6,13,3,
		0,7,10,7,11,1,13,0,
		0,1,5,12,8,1,6,0,
		0,1,11,11,9,13,6,3,
		0,8,7,6,7,6,11,0,
		0,3,0,0,0,0,3,0
	};

	public override void OnCreate ()
	{
		base.OnCreate ();
        GameManager.Sound.PlaySE(Sounds.se_locker_open);

		// When already solved, Price is set to 0 and IsCompleted makes Rotate only post a text
		// message.
		IsCompleted = Persistence.GetValue (SaveKeys.PipeGameCompleted, false);
		if (IsCompleted)
		{
			Price=0;
		}

		StartItem = null;
		// Offset of the first cell's centre: with GridSize 50, GridX 8 and Space 0 this is -(400)
		// / 2 + 25 = -175, so column 0 sits at -175 and column 7 at 175.
		StartX = (GridSize * GridX + Space * (GridX - 1)) * -1f / 2f + GridSize / 2f;
		StartY = (GridSize * GridY + Space * (GridY - 1)) * -1f / 2f + GridSize / 2f;
		// The list must start empty because a cell's position in it doubles as its grid index.
		Items.Clear ();
		Datas = Stage;
		var str = Persistence.GetValue<string>(SaveKeys.PipeGameData); 
		if (!string.IsNullOrEmpty(str))
		{
			// A saved layout replaces Stage; it must hold at least GridX * GridY integers, and a
			// non-numeric entry makes Convert.ToInt32 throw.
			Datas = str.Split(',').ToList().ConvertAll<int>(System.Convert.ToInt32).ToArray();
		}
		for (int j = 0; j < GridY; j ++)
		{
			for (int i = 0; i < GridX; i ++)
			{
				var item = GameManager.Instantiate (ItemPrefab);
				item.X = i;
				item.Y = j;
				item.Receiver = gameObject;
				item.PipeDetail = this;
				item.transform.SetParent (ItemParent);
				// i is the column and j the row, matching the row-major index used everywhere
				// else.
				item.PipeType = (PipeDetailEventItemTypes)Datas [i + GridX * j];
				// End cells on the top row get their sprite turned 90 degrees and on the bottom
				// row 270 degrees, on top of the 180 degree cell rotation Initialize gives every
				// End; End cells in other rows keep only the 180.
				if (item.PipeType == PipeDetailEventItemTypes.End)
				{
					if (j == 0)
					{
						item.PipeSprite.transform.localEulerAngles = new Vector3 (0, 0, 90);
					}
					else if (j == GridY - 1)
					{
						item.PipeSprite.transform.localEulerAngles = new Vector3 (0, 0, 270);
					}
				}
				// Y is negated so row 0 is at the top: with the numbers above, row 0 lands at 175
				// and row 7 at -175.
				item.transform.localPosition = new Vector3 (i * (GridSize + Space) + StartX, -(j * (GridSize + Space))-StartY, 0);
				Items.Add (item);
				// The layout must contain a Start cell, because LinkItems hands StartItem straight
				// to FindLinkItem, which reads its PipeType; with several Start cells the last one
				// in row order is used.
				if (item.PipeType == PipeDetailEventItemTypes.Start)
				{
					StartItem = item;
				}
				// Initialize depends on PipeType and PipeDetail being set first, since it picks
				// the sprite and angle from them.
				item.Initialize ();
			}
		}
		// Links are computed only after every cell exists, because FindLinkItem looks up
		// neighbours in Items.
		LinkItems ();
	}
	
	/// <summary>
	/// Recomputes connectivity from scratch: clears every flag, flood-fills from StartItem, then
	/// refreshes every sprite so connected pipes show their linked artwork.
	/// </summary>
	public void LinkItems ()
	{
		foreach (var i in Items)
		{
			i.SetLinkFlag (false);
		}

		// A fresh visited list is used on each pass; the Start cell itself is never flagged, only
		// cells reached from it.
		FindLinkItem (StartItem, new List<PipeDetailEventItem> ());

		foreach (var i in Items)
		{
			i.UpdateSprite ();
		}

	}
	
	/// <summary>
	/// Depth-first flood fill: for each side the current type opens toward, the neighbour is
	/// followed only if it is on the board and its type opens back toward this cell. End accepts
	/// from any side but has no outgoing side, so the search stops there. Example: a RightDown cell
	/// at (1,1) tests (2,1) for a left opening and (1,2) for an up opening.
	/// </summary>
	public void FindLinkItem (PipeDetailEventItem item, List<PipeDetailEventItem> checkedItems)
	{
		// The visited check stops endless recursion around closed pipe loops; a neighbour may
		// still be flagged linked just before this early return.
		if (checkedItems.Contains (item))
		{
			return;
		}

		checkedItems.Add (item);
		// Types with a right opening; Start appears only here, so it connects only to its
		// right-hand neighbour.
		if (
			item.PipeType == PipeDetailEventItemTypes.Start
			|| item.PipeType == PipeDetailEventItemTypes.LeftRight
			|| item.PipeType == PipeDetailEventItemTypes.RightDown
			|| item.PipeType == PipeDetailEventItemTypes.UpRight
			|| item.PipeType == PipeDetailEventItemTypes.UpRightDown
			|| item.PipeType == PipeDetailEventItemTypes.RightDownLeft
			|| item.PipeType == PipeDetailEventItemTypes.LeftUpRight
			)
		{
			if (IsValid (item.X + 1, item.Y))
			{
				//右をチェック
				var right = Items [item.Y * GridX + item.X + 1];
				// The right neighbour must open to the left, or be End.
				if (
					right.PipeType == PipeDetailEventItemTypes.End
					|| right.PipeType == PipeDetailEventItemTypes.LeftUp
					|| right.PipeType == PipeDetailEventItemTypes.LeftRight
					|| right.PipeType == PipeDetailEventItemTypes.DownLeft
					|| right.PipeType == PipeDetailEventItemTypes.LeftUpRight
					|| right.PipeType == PipeDetailEventItemTypes.RightDownLeft
					|| right.PipeType == PipeDetailEventItemTypes.DownLeftUp
					)
				{
					right.SetLinkFlag (true);
					FindLinkItem (right, checkedItems);
				}
			}
		}

		// Types with a downward opening.
		if (
			item.PipeType == PipeDetailEventItemTypes.UpDown
			|| item.PipeType == PipeDetailEventItemTypes.DownLeft
			|| item.PipeType == PipeDetailEventItemTypes.RightDown
			|| item.PipeType == PipeDetailEventItemTypes.UpRightDown
			|| item.PipeType == PipeDetailEventItemTypes.RightDownLeft
			|| item.PipeType == PipeDetailEventItemTypes.DownLeftUp
			)
		{
			if (IsValid (item.X, item.Y + 1))
			{
				//下をチェック
				var down = Items [(item.Y + 1) * GridX + item.X];
				// The lower neighbour must open upward, or be End.
				if (
					down.PipeType == PipeDetailEventItemTypes.End
					|| down.PipeType == PipeDetailEventItemTypes.UpDown
					|| down.PipeType == PipeDetailEventItemTypes.UpRight
					|| down.PipeType == PipeDetailEventItemTypes.LeftUp
					|| down.PipeType == PipeDetailEventItemTypes.DownLeftUp
					|| down.PipeType == PipeDetailEventItemTypes.LeftUpRight
					|| down.PipeType == PipeDetailEventItemTypes.UpRightDown
					)
				{
					down.SetLinkFlag (true);
					FindLinkItem (down, checkedItems);
				}
			}
		}

		// Types with a left opening.
		if (
			item.PipeType == PipeDetailEventItemTypes.DownLeft
			|| item.PipeType == PipeDetailEventItemTypes.LeftUp
			|| item.PipeType == PipeDetailEventItemTypes.LeftRight
			|| item.PipeType == PipeDetailEventItemTypes.RightDownLeft
			|| item.PipeType == PipeDetailEventItemTypes.DownLeftUp
			|| item.PipeType == PipeDetailEventItemTypes.LeftUpRight
			)
		{
			if (IsValid (item.X - 1, item.Y))
			{
				//左をチェック
				var left = Items [item.Y * GridX + item.X - 1];

				// The left neighbour must open to the right, or be End.
				if (left.PipeType == PipeDetailEventItemTypes.End
					|| left.PipeType == PipeDetailEventItemTypes.RightDown
					|| left.PipeType == PipeDetailEventItemTypes.UpRight
					|| left.PipeType == PipeDetailEventItemTypes.LeftRight
					|| left.PipeType == PipeDetailEventItemTypes.LeftUpRight
					|| left.PipeType == PipeDetailEventItemTypes.UpRightDown
					|| left.PipeType == PipeDetailEventItemTypes.RightDownLeft
					)
				{
					left.SetLinkFlag (true);
					FindLinkItem (left, checkedItems);
				}
			}
		}

		// Types with an upward opening.
		if (
			item.PipeType == PipeDetailEventItemTypes.UpDown
			|| item.PipeType == PipeDetailEventItemTypes.LeftUp
			|| item.PipeType == PipeDetailEventItemTypes.UpRight
			|| item.PipeType == PipeDetailEventItemTypes.DownLeftUp
			|| item.PipeType == PipeDetailEventItemTypes.LeftUpRight
			|| item.PipeType == PipeDetailEventItemTypes.UpRightDown
			)
		{
			if (IsValid (item.X, item.Y - 1))
			{
				//上をチェック
				var up = Items [(item.Y - 1) * GridX + item.X];
				// The upper neighbour must open downward, or be End.
				if (up.PipeType == PipeDetailEventItemTypes.End
					|| up.PipeType == PipeDetailEventItemTypes.DownLeft
					|| up.PipeType == PipeDetailEventItemTypes.RightDown
					|| up.PipeType == PipeDetailEventItemTypes.UpDown
					|| up.PipeType == PipeDetailEventItemTypes.UpRightDown
					|| up.PipeType == PipeDetailEventItemTypes.RightDownLeft
					|| up.PipeType == PipeDetailEventItemTypes.DownLeftUp
					)
				{
					up.SetLinkFlag (true);
					FindLinkItem (up, checkedItems);
				}
			}
		}
	}

	/// <summary>
	/// Guards every neighbour lookup; without it, x + 1 on the last column would produce the flat
	/// index of the next row's first cell.
	/// </summary>
	public bool IsValid (int x, int y)
	{
		return x >= 0 && x < GridX && y >= 0 && y < GridY;
	}

	/// <summary>
	/// Order matters here: the type must change before LinkItems, and Check reads the IsLinked
	/// flags that LinkItems has just set.
	/// </summary>
	public void Rotate (PipeDetailEventItem item)
	{
		// Once completed, the board is frozen and a click only posts the text event.
		if (IsCompleted)
		{
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", "LK_SWITCHBOARD_ON");
            return;
		}

        GameManager.Sound.PlaySE(Sounds.ButtonClick);
		item.Rotate ();
		LinkItems ();

		// Every cell's type is copied, not just the turned one, so Datas always mirrors the whole
		// board.
		for (int j = 0; j < GridY; j ++)
		{
			for (int i = 0; i < GridX; i ++)
			{
				var item1 = Items [j * GridX + i];
				Datas [j * GridX + i] = (int)item1.PipeType;
			}
		}
        
		SaveGame ();
		Check ();
	}

	/// <summary>
	/// Writes Datas as comma-separated integers, the same format OnCreate parses, and flushes
	/// storage at once.
	/// </summary>
	private void SaveGame ()
	{
		var str = string.Join (",", Datas.ToList ().ConvertAll (delegate(int i) { return i.ToString (); } ).ToArray ());

        Persistence.SetValue(SaveKeys.PipeGameData, str);
        Persistence.Save();
	}

	/// <summary>
	/// The board counts as solved when all six cells are linked; with x + 8 * y, 3 is (3,0), 15 is
	/// (7,1), 23 is (7,2), 47 is (7,5), 57 is (1,7) and 62 is (6,7).
	/// </summary>
	public virtual void Check ()
	{
		if (Items [3].IsLinked &&
			Items [15].IsLinked &&
			Items [23].IsLinked &&
			Items [47].IsLinked &&
			Items [57].IsLinked &&
			Items [62].IsLinked)
		{
			Unlock (false);
			Debug.Log ("cleared");
		}
	}

	public override void Unlock (bool byCoin)
	{
		// Set before the coroutines start, so clicks during them no longer rotate cells.
		IsCompleted = true;

		if (byCoin)
		{
			StartCoroutine (UnlockCoroutine ());
		}
		else
		{
			StartCoroutine (OnCompletedCoroutine ());
		}

	}

	/// <summary>
	/// Locks input, then for each answer entry starts that cell's stepwise rotation and writes the
	/// target type straight into Datas, 0.1 seconds apart; each cell's animation keeps running
	/// while later entries start.
	/// </summary>
	IEnumerator UnlockCoroutine ()
	{
		GameController.Instance.Lock ();

		// Each listed cell must hold a type whose rotation cycle contains its target, or that
		// cell's RotateTo never finishes.
		var answer = GetAnswer ();
		foreach (var item in answer)
		{
			Items [item.Index].RotateTo (item.Type);
			Datas [item.Index] = (int)item.Type;
			yield return new WaitForSeconds (0.1f);
            GameManager.Sound.PlaySE(Sounds.ButtonClick);
		}
			
		// Saved once after the loop, from Datas rather than from the cells, so the stored layout
		// is final even while animations are still running.
		SaveGame ();

		yield return StartCoroutine (OnCompletedCoroutine ());
	}

	IEnumerator OnCompletedCoroutine ()
	{
			// The lock is needed again here because Check reaches this coroutine directly, without
			// UnlockCoroutine.
			GameController.Instance.Lock ();

            GameManager.Sound.PlaySE(Sounds.se_switchborad_start);
            // The message appears one second in, and OnCompleted runs five seconds after the
            // start.
            yield return new WaitForSeconds(1);
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", "LK_SWITCHBOARD_START");
            yield return new WaitForSeconds(4);
			OnCompleted ();
	}

	/// <summary>
	/// Sets the two power flags and persists completion, so the next OnCreate zeroes the price and
	/// freezes the board; then it releases the input lock and closes.
	/// </summary>
	void OnCompleted ()
	{
        FlagManager.Instance.SetFlagStatus(ECEventFlags.power_of_photoroom_on, EventFlagStatus.First);
        FlagManager.Instance.SetFlagStatus(ECEventFlags.power_of_photoroom_off, EventFlagStatus.Initlize, true);

        Persistence.SetValue(SaveKeys.PipeGameCompleted, true);
		Persistence.Save ();

		GameController.Instance.UnLock ();
		Close ();
	}

	/// <summary>
	/// Target type per flat index, listed in the order UnlockCoroutine animates them; for example 9
	/// is (1,1) and 46 is (6,5).
	/// </summary>
	public List<PipeDetailEventData.Answer> GetAnswer ()
	{
		var answer = new List<PipeDetailEventData.Answer> ();

		answer.Add (new Answer (9, PipeDetailEventItemTypes.DownLeft));
		answer.Add (new Answer (17, PipeDetailEventItemTypes.UpDown));
		answer.Add (new Answer (25, PipeDetailEventItemTypes.UpRight));
		answer.Add (new Answer (26, PipeDetailEventItemTypes.DownLeftUp));
		answer.Add (new Answer (18, PipeDetailEventItemTypes.UpDown));
		answer.Add (new Answer (10, PipeDetailEventItemTypes.RightDown));
		answer.Add (new Answer (11, PipeDetailEventItemTypes.LeftUp));
		answer.Add (new Answer (34, PipeDetailEventItemTypes.UpDown));
		answer.Add (new Answer (42, PipeDetailEventItemTypes.UpRightDown));
		answer.Add (new Answer (50, PipeDetailEventItemTypes.LeftUp));
		answer.Add (new Answer (49, PipeDetailEventItemTypes.RightDown));
		answer.Add (new Answer (43, PipeDetailEventItemTypes.DownLeftUp));
		answer.Add (new Answer (35, PipeDetailEventItemTypes.UpRightDown));
		answer.Add (new Answer (27, PipeDetailEventItemTypes.RightDown));
		answer.Add (new Answer (28, PipeDetailEventItemTypes.DownLeftUp));
		answer.Add (new Answer (20, PipeDetailEventItemTypes.UpDown));
		answer.Add (new Answer (12, PipeDetailEventItemTypes.RightDown));
		answer.Add (new Answer (13, PipeDetailEventItemTypes.DownLeft));
		answer.Add (new Answer (21, PipeDetailEventItemTypes.UpRight));
		answer.Add (new Answer (22, PipeDetailEventItemTypes.LeftUpRight));
		answer.Add (new Answer (14, PipeDetailEventItemTypes.RightDown));
		answer.Add (new Answer (51, PipeDetailEventItemTypes.UpRight));
		answer.Add (new Answer (52, PipeDetailEventItemTypes.LeftUp));
		answer.Add (new Answer (44, PipeDetailEventItemTypes.RightDown));
		answer.Add (new Answer (45, PipeDetailEventItemTypes.RightDownLeft));
		answer.Add (new Answer (53, PipeDetailEventItemTypes.UpRight));
		answer.Add (new Answer (54, PipeDetailEventItemTypes.DownLeftUp));
		answer.Add (new Answer (46, PipeDetailEventItemTypes.RightDown));

		return answer;
	}

	public class Answer
	{
		public int Index;
		public PipeDetailEventItemTypes Type;

		public Answer (int index, PipeDetailEventItemTypes type)
		{
			Index = index;
			Type = type;
		}
	}
}

/// <summary>
/// One board cell: holds its type and coordinates, maps its type to a sprite and angle, and steps
/// through a rotation cycle when turned.
/// </summary>
public class PipeDetailEventItem : Button
{
	public PipeDetailEventItemTypes PipeType;
	public int[] Datas;
	public SpriteRenderer PipeSprite;
	public PipeDetailEventData PipeDetail;
	public int X;
	public int Y;
	
	public bool IsLinked;

	/// <summary>
	/// Sprite slots used here and in UpdateSprite are 0 block, 1 unlinked end, 2 start, 3 straight,
	/// 5 corner and 7 three-way. Nothing, Block, Start and End lose their BoxCollider2D, while pipe
	/// types keep theirs.
	/// </summary>
	public void Initialize ()
	{
		if (PipeType == PipeDetailEventItemTypes.Nothing)
		{
			PipeSprite.gameObject.SetActive (false);
			Destroy (GetComponent <BoxCollider2D>());
		}
		else if (PipeType == PipeDetailEventItemTypes.Block)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [0];
			Destroy (GetComponent <BoxCollider2D>());
		}
		else if (PipeType == PipeDetailEventItemTypes.Start)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [2];
			Destroy (GetComponent <BoxCollider2D>());
		}
		else if (PipeType == PipeDetailEventItemTypes.End)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [1];
			transform.localEulerAngles = new Vector3 (0, 0, 180);
			Destroy (GetComponent <BoxCollider2D>());
		}
		else if (PipeType == PipeDetailEventItemTypes.UpDown)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [3];
			transform.localEulerAngles = new Vector3 (0, 0, 90);
		}
		else if (PipeType == PipeDetailEventItemTypes.LeftRight)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [3];
			transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
		else if (PipeType == PipeDetailEventItemTypes.RightDown)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [5];
			transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
		else if (PipeType == PipeDetailEventItemTypes.DownLeft)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [5];
			transform.localEulerAngles = new Vector3 (0, 0, 270);
		}
		else if (PipeType == PipeDetailEventItemTypes.LeftUp)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [5];
			transform.localEulerAngles = new Vector3 (0, 0, 180);
		}
		else if (PipeType == PipeDetailEventItemTypes.UpRight)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [5];
			transform.localEulerAngles = new Vector3 (0, 0, 90);
		}
		else if (PipeType == PipeDetailEventItemTypes.LeftUpRight)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [7];
			transform.localEulerAngles = new Vector3 (0, 0, 180);
		}
		else if (PipeType == PipeDetailEventItemTypes.UpRightDown)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [7];
			transform.localEulerAngles = new Vector3 (0, 0, 90);
		}
		else if (PipeType == PipeDetailEventItemTypes.RightDownLeft)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [7];
		}
		else if (PipeType == PipeDetailEventItemTypes.DownLeftUp)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [7];
			transform.localEulerAngles = new Vector3 (0, 0, 270);
		}


	}

	public void SetLinkFlag (bool linked)
	{
		
		IsLinked = linked;
	}
	public static int[] convert(int[] source)
	{
		var result = new int[source.Length];
		for (int  i = 0; i < 3; i ++)
		{
			for (int j = 0; j < 3; j ++)
			{
				result [j * 3 + i] = source [3 - j - 1 + i ];
			}
		}
		return result;
	}
	/// <summary>
	/// Advances one quarter turn within a cycle: LeftRight and UpDown swap; UpRight, RightDown,
	/// DownLeft, LeftUp repeat in that order; LeftUpRight, UpRightDown, RightDownLeft, DownLeftUp
	/// repeat in that order. Other types are left unchanged, and the sprite is only swapped when
	/// LinkItems later calls UpdateSprite.
	/// </summary>
	public void Rotate ()
	{
		if (PipeType == PipeDetailEventItemTypes.LeftRight)
		{
			PipeType = PipeDetailEventItemTypes.UpDown;
			transform.localEulerAngles = new Vector3 (0, 0, 90);
		}
		else if (PipeType == PipeDetailEventItemTypes.UpDown)
		{
			PipeType = PipeDetailEventItemTypes.LeftRight;
			transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
		else if (PipeType == PipeDetailEventItemTypes.UpRight)
		{
			PipeType = PipeDetailEventItemTypes.RightDown;
			transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
		else if (PipeType == PipeDetailEventItemTypes.RightDown)
		{
			PipeType = PipeDetailEventItemTypes.DownLeft;
			transform.localEulerAngles = new Vector3 (0, 0, 270);
		}
		else if (PipeType == PipeDetailEventItemTypes.DownLeft)
		{
			PipeType = PipeDetailEventItemTypes.LeftUp;
			transform.localEulerAngles = new Vector3 (0, 0, 180);
		}
		else if (PipeType == PipeDetailEventItemTypes.LeftUp)
		{
			PipeType = PipeDetailEventItemTypes.UpRight;
			transform.localEulerAngles = new Vector3 (0, 0, 90);
		}
		else if (PipeType == PipeDetailEventItemTypes.LeftUpRight)
		{
			PipeType = PipeDetailEventItemTypes.UpRightDown;
			transform.localEulerAngles = new Vector3 (0, 0, 90);
		}
		else if (PipeType == PipeDetailEventItemTypes.UpRightDown)
		{
			PipeType = PipeDetailEventItemTypes.RightDownLeft;
			transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
		else if (PipeType == PipeDetailEventItemTypes.RightDownLeft)
		{
			PipeType = PipeDetailEventItemTypes.DownLeftUp;
			transform.localEulerAngles = new Vector3 (0, 0, 270);
		}
		else if (PipeType == PipeDetailEventItemTypes.DownLeftUp)
		{
			PipeType = PipeDetailEventItemTypes.LeftUpRight;
			transform.localEulerAngles = new Vector3 (0, 0, 180);
		}
	}

	/// <summary>
	/// Chooses the base slot or the next one from IsLinked; Start always uses slot 2, an End
	/// reached by the flood fill moves from slot 1 to 2, and Block and Nothing keep what Initialize
	/// set.
	/// </summary>
	public void UpdateSprite ()
	{
		if (PipeType == PipeDetailEventItemTypes.Start)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [2];
		}
		else if (PipeType == PipeDetailEventItemTypes.End)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 2 : 1];
		}
		else if (PipeType == PipeDetailEventItemTypes.UpDown)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 4 : 3];
		}
		else if (PipeType == PipeDetailEventItemTypes.LeftRight)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 4 : 3];
		}
		else if (PipeType == PipeDetailEventItemTypes.RightDown)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 6 : 5];
		}
		else if (PipeType == PipeDetailEventItemTypes.DownLeft)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 6 : 5];
		}
		else if (PipeType == PipeDetailEventItemTypes.LeftUp)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 6 : 5];
		}
		else if (PipeType == PipeDetailEventItemTypes.UpRight)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 6 : 5];
		}
		else if (PipeType == PipeDetailEventItemTypes.LeftUpRight)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 8 : 7];
		}
		else if (PipeType == PipeDetailEventItemTypes.UpRightDown)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 8 : 7];
		}
		else if (PipeType == PipeDetailEventItemTypes.RightDownLeft)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 8 : 7];
		}
		else if (PipeType == PipeDetailEventItemTypes.DownLeftUp)
		{
			PipeSprite.sprite = PipeDetail.PipeSprites [(IsLinked) ? 8 : 7];
		}
	}

	public void RotateTo (PipeDetailEventItemTypes type)
	{
		StartCoroutine (RotateToCoroutine (type));
	}

	/// <summary>
	/// Turns one step every 0.1 seconds, relinking after each step, until the type equals the
	/// target; for example RightDown to LeftUp takes two steps, through DownLeft.
	/// </summary>
	IEnumerator RotateToCoroutine (PipeDetailEventItemTypes type)
	{
		while (PipeType != type)
		{
			Rotate ();
			PipeDetail.LinkItems ();
			yield return new WaitForSeconds (0.1f);
		}
	}
}
public class RoundPasswordItem : Button
{
	public float[] Angles;
	public int Index;
}
public class ScrapContent:MonoBehaviour {
    public tk2dTextMesh Content;
}
public class ScrapItem :Button{
	public tk2dTextMesh Title;
	public ScrapData Data;

	/// <summary>
	/// A flag still at Initlize shows the title as ??? and disables the collider; otherwise the
	/// title comes from the localized key formed from ID plus _TITLE.
	/// </summary>
	public void Initialize (ScrapData data)
	{
		Data = data;

		if (FlagManager.Instance.GetFlagStatus (data.ID) == EventFlagStatus.Initlize)
		{
			Title.text = "???";
			GetComponent <BoxCollider2D> ().enabled = false;
		}
		else
		{
            Title.text = Localize.Format(data.ID + "_TITLE");
		}
	}

	public void ShowNote ()
	{

	}
}
public class Stalker : UnityEngine.MonoBehaviour
{
	public GameObject Target;

	public float Speed = 10;

	/// <summary>
	/// Runs after Update, so the position copy uses the target's final position for the frame.
	/// Rotation eases with a Lerp factor of deltaTime * Speed: with Speed 10 at 60 frames per
	/// second it covers about a sixth of the remaining turn per frame, and Quaternion.Lerp clamps
	/// the factor at 1.
	/// </summary>
	void LateUpdate ()
	{
		if (Target != null)
		{
			transform.position = Target.transform.position;
			transform.rotation = Quaternion.Lerp (transform.rotation, Target.transform.rotation, Time.deltaTime * Speed);
		}
	}
}
