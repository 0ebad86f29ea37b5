/*
 * Startup background scene: it shows a random texture from Texutres, swaps to a different one
 * every ChangeTime seconds behind a dark mask, and lets the player drag the camera. Update drives
 * both the drag and the timer, whose coroutine fades the mask to black, loads another texture and
 * fades back to MaskAlpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartupBackground : ECScene
{
    public string[] Texutres;
    public float ChangeTime = 10;

    public float CurrentTime;

    /// <summary>
    /// Resting mask alpha on a 0 to 255 scale; the default 30 gives 30 / 255, about 0.12.
    /// </summary>
    public float MaskAlpha = 30;
    public tk2dBaseSprite Mask;

    public MeshRenderer Renderer;

    public override void Start()
    {
        var mapSize = BackgroundLayer.Size;
        // Region built from the background size, e.g. a 2000 x 1000 map gives x -1000, y 500,
        // width 1000, height -500.
        m_RegionOfMap = new Rect(
            mapSize.x * -0.5f,
            mapSize.y * 0.5f,
            mapSize.x * 0.5f,
            mapSize.y * -0.5f);

        LoadTexture(Texutres[Random.Range(0, Texutres.Length)]);
    }

    void LoadTexture(string name)
    {
        Renderer.material.mainTexture = Resources.Load<Texture>(name);
        Singleton<MemoryWarningReciever>.Instance.Collect();
    }

    void OnEnable()
    {
        Mask.color = new Color(0, 0, 0, MaskAlpha / 255);
    }


    protected override void Update()
    {
        CheckSlide2();

        CurrentTime += Time.deltaTime;
        // The timer resets before the swap starts, so the next swap comes ChangeTime seconds after
        // this one began.
        if (CurrentTime > ChangeTime)
        {
            CurrentTime = 0;
            StartCoroutine(ChangeTextureCoroutine());
        }
    }

    IEnumerator ChangeTextureCoroutine()
    {
        Mask.ColorTo(Color.black, 0.5f);

        yield return new WaitForSeconds(1.0f);

        // Get Image List
        List<string> otherTextures = new List<string>();

        foreach (var t in Texutres)
        {

            // Excludes the texture shown now, matched by asset name; with a single entry the list
            // stays empty and nothing reloads.
            if (t != Renderer.material.mainTexture.name)
            {
                otherTextures.Add(t);
            }
        }

        if (otherTextures.Count > 0)
            LoadTexture(otherTextures[Random.Range(0, otherTextures.Count)]);

        Mask.ColorTo(new Color(0, 0, 0, MaskAlpha / 255), 0.5f);
    }

    void CheckSlide2()
    {
        if (Input.touchCount > 1)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            // Measured relative to the camera so moving the camera during the drag does not shift
            // the reading.
            m_SlideTouchBeganPos = (Vector2)(SceneCamera.ScreenToWorldPoint(Input.mousePosition) - SceneCamera.transform.position);

            m_CameraTouchBeganPos = SceneCamera.transform.localPosition;
        }
        else if (Input.GetMouseButton(0))
        {
            var currentMousePos = (Vector2)(SceneCamera.ScreenToWorldPoint(Input.mousePosition) - SceneCamera.transform.position);
            if (Vector2.Distance(m_SlideTouchBeganPos, currentMousePos) < ActiveMoveDistance)
            {
                return;
            }

            // The camera moves opposite the drag: pulling 40 units right moves it 40 left, so the
            // scene follows the pointer.
            var distance = m_SlideTouchBeganPos - currentMousePos;

            var x = distance.x + m_CameraTouchBeganPos.x;
            var y = distance.y + m_CameraTouchBeganPos.y;

            MoveCamera(
                x, 
                y);
        }
    }
}
