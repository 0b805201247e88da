/*
 * Plays a sprite-sheet animation by shifting the main texture's offset across a grid of colCount
 * by rowCount cells. Start scales the texture to one cell and shows the first one. Update then
 * steps one column every 1/fps seconds and wraps to the next row at the end of a row. After the
 * last row it either loops back to row 0 or stops.
 */
using System;
using UnityEngine;

[Serializable]
public partial class FlipbookAnimator : MonoBehaviour
{
    public int rowCount;
    public int colCount;
    public int fps;
    public bool isLoop;
    private bool isEnd;
    private float curTime;
    private float lastTime;
    private int curCol;
    private int curRow;

    public FlipbookAnimator()
    {
        this.rowCount = 1;
        this.colCount = 3;
        this.fps = 2;
        this.isLoop = true;
    }
    
    // Use this for initialization
    public virtual void Start()
    {
        this.GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(1f / this.colCount, 1f / this.rowCount));
        this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
        if (this.isEnd)
        {
            return;
        }
        // Time is added only on frames that do not step, so a stepping frame's deltaTime is not
        // counted.
        if (this.curTime >= this.lastTime + 1f / this.fps)
        {
            this.curCol++;
            if (this.curCol >= this.colCount)
            {
                this.curCol = 0;
                this.curRow++;
                if (this.curRow >= this.rowCount)
                {
                    if (!this.isLoop)
                    {
                        // With looping off, the last cell shown stays on screen and Update does
                        // nothing from then on.
                        this.isEnd = true;
                        return;
                    }
                    this.curRow = 0;
                }
            }
            // Column 1 of 3 in row 0 gives the offset (0.333, 0).
            this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(this.curCol * 1f / this.colCount, this.curRow * 1f / this.rowCount));
            this.lastTime = this.curTime;
        }
        else
        {
            this.curTime += Time.deltaTime;
        }
    }
    
    public virtual void Main()
    {
    }
}
