/*
 * Runs one bomb on a grid board: on spawn it records its cell and starts a three second fuse, and
 * it detonates when the fuse ends, when a collider tagged "boom" enters it, or when
 * UIControlls.checkActiveBom is true during Update. Detonation spawns a centre piece, then walks
 * up to boomLeght cells in each of four directions through BoardManager.mapObjectWall. Each walk
 * stops at a "WallBrick" cell or the board edge and ends on a "WallBood" cell. A walk that ends on
 * a wall sets a flag, and OnActiveBoom reads and clears it when calling that wall's onBoom instead
 * of placing an end piece.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boom : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Any value other than 1 stops the placement sound, including an unset key, which GetInt
        // reads as 0.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            audioSetBom.Play();
        }
        else
        {
            audioSetBom.Stop();
        }
        boomLeght = Items.item_fire;

        // Casting truncates toward zero, so a position of 2.9 maps to cell 2; the walks below use
        // these cells as indices into BoardManager.mapObjectWall.
        x = (int)transform.position.x;
        y = (int)transform.position.y;
        z = (int)transform.position.z;

        StartCoroutine(ActiveBoom());
    }

    /// <summary>
    /// Static, so every bomb shares one range; Update refreshes it from Items.item_fire each frame,
    /// so a bomb uses the value current when it detonates rather than when it was placed.
    /// </summary>
    static public int boomLeght;
    public int x, y, z;
    public GameObject top, sounddd;
    public GameObject bottom;
    public GameObject right;
    public GameObject left;
    public GameObject endTop, endBottom, endRight, endLeft;
    public GameObject mid;
    /// <summary>
    /// Set when a walk ends on a "WallBood" cell; OnActiveBoom clears each flag after handling that
    /// wall.
    /// </summary>
    public bool isRight = false;
    public bool isLeft = false;
    public bool isTop = false;
    public bool isBottom = false;
    /// <summary>
    /// Set by the first OnActiveBoom, so the bomb goes off once however many calls reach it.
    /// </summary>
    bool isExploded = false;
    Items items;
    public AudioSource audioSetBom;
    public AudioSource audioActiveBom;
    void Update()
    {
        boomLeght = Items.item_fire;
        // While this flag stays true, every live bomb detonates on its next Update.
        if (UIControlls.checkActiveBom == true)
        {
            OnActiveBoom();
        }
    }

    /// <summary>
    /// Returns true only when cell (xWall, yWall) holds a non-null object with the given tag; it
    /// scans the whole board, so coordinates outside the board find no match and return false
    /// rather than throwing.
    /// </summary>
    bool checkWall(int xWall, int yWall, string _tag)
    {
        bool check = false;
        for (int i = 0; i < BoardManager.columns; i++)
        {
            for (int j = 0; j < BoardManager.rows; j++)
            {
                if (BoardManager.mapObjectWall[i, j] != null)
                {
                    if (i == xWall && j == yWall && BoardManager.mapObjectWall[i, j].CompareTag(_tag))
                    {
                        return true;
                    }
                    else
                    {
                        check = false;
                    }
                }
                else
                {
                    check = false;
                }
            }
        }

        return check;

    }

    /// <summary>
    /// _dir picks the one board edge to test: 1 right, 2 left, 3 up, 4 down, matching the single
    /// coordinate each walk changes.
    /// </summary>
    public bool CanGo(int xNew, int yNew, int _dir)
    {
        if (_dir == 1)
        {
            if (xNew >= BoardManager.columns)
                return false;
        }
        else if (_dir == 2)
        {
            if (xNew < 0)
                return false;
        }
        else if (_dir == 3)
        {
            if (yNew >= BoardManager.rows)
                return false;
        }
        else if (_dir == 4)
        {
            if (yNew < 0)
                return false;
        }

        bool val = false;
        // A "WallBrick" cell blocks the flame entirely, so the walk does not add it to its list.
        if (checkWall(xNew, yNew, "WallBrick"))
            val = false;
        else
            val = true;
        return val;
    }

    /// <summary>
    /// Example with x = 3 and boomLeght = 2: cells 4 and 5 are tried; if cell 4 is tagged
    /// "WallBood" the list is [4] and isRight is set, and if cell 5 is "WallBrick" the list is [4]
    /// but isRight stays false.
    /// </summary>
    public List<int> CheckRight()
    {
        List<int> list = new List<int>();
        for (int i = x + 1; i <= x + boomLeght; i++)
        {
            if (CanGo(i, y, 1))
            {
                list.Add(i);
                if (checkWall(i, y, "WallBood"))
                {
                    isRight = true;
                    break;
                }
            }

            else break;
        }
        return list;
    }

    /// <summary>
    /// The same walk as CheckRight mirrored toward lower x, using CanGo direction 2 and the isLeft
    /// flag.
    /// </summary>
    public List<int> CheckLeft()
    {
        List<int> list = new List<int>();
        for (int i = x - 1; i >= x - boomLeght; i--)
        {
            if (CanGo(i, y, 2))
            {
                list.Add(i);
                if (checkWall(i, y, "WallBood"))
                {
                    isLeft = true;
                    break;
                }
            }

            else break;
        }
        return list;
    }

    /// <summary>
    /// CheckTop and CheckBottom walk along y with x fixed, using directions 3 and 4 and the isTop
    /// and isBottom flags.
    /// </summary>
    public List<int> CheckTop()
    {
        List<int> list = new List<int>();
        for (int i = y + 1; i <= y + boomLeght; i++)
        {
            if (CanGo(x, i, 3))
            {
                list.Add(i);
                if (checkWall(x, i, "WallBood"))
                {
                    isTop = true;
                    break;
                }
            }

            else break;
        }
        return list;
    }

    public List<int> CheckBottom()
    {
        List<int> list = new List<int>();
        for (int i = y - 1; i >= y - boomLeght; i--)
        {
            if (CanGo(x, i, 4))
            {
                list.Add(i);
                if (checkWall(x, i, "WallBood"))
                {
                    isBottom = true;
                    break;
                }
            }

            else break;
        }
        return list;
    }

    public void OnActiveBoom()
    {
        if (isExploded)
            return;
        isExploded = true;
        Instantiate(sounddd, transform.position, Quaternion.identity);
        Instantiate(mid, transform.position, Quaternion.identity);

        // Each list holds the reachable cells in order outward from the bomb, so its last entry is
        // where that flame ends.
        List<int> listRight = CheckRight();
        List<int> listLeft = CheckLeft();
        List<int> listTop = CheckTop();
        List<int> listBottom = CheckBottom();


        // Nổ bom theo hướng bên phải
        if (listRight.Count != 0)
        {
            for (int i = 0; i < listRight.Count; i++)
            {
                // Cells before the last get a middle piece; the last gets an end piece, or, when
                // the flag is set, that wall's onBoom is called instead. With listRight [4, 5] and
                // isRight set, a piece spawns at 4 and the wall at 5 is hit.
                if (i != listRight.Count - 1)
                {
                    // Flame pieces are placed at z = 10 whatever the bomb's own z.
                    Instantiate(right, new Vector3(listRight[i], y, 10), Quaternion.identity);
                }
                else
                {
                    if (isRight == true)
                    {
                        Wall script = BoardManager.mapObjectWall[listRight[i], y].GetComponent<Wall>();
                        script.onBoom();
                        isRight = false;

                    }
                    else
                    {
                        Instantiate(endRight, new Vector3(listRight[i], y, 10), Quaternion.identity);
                    }
                }
            }
        }

        // Nổ bom theo hướng bên trái
        if (listLeft.Count != 0)
        {
            for (int i = 0; i < listLeft.Count; i++)
            {
                if (i != listLeft.Count - 1)
                {
                    Instantiate(left, new Vector3(listLeft[i], y, 10), Quaternion.identity);
                }
                else
                {
                    if (isLeft == true)
                    {
                        Wall script = BoardManager.mapObjectWall[listLeft[i], y].GetComponent<Wall>();
                        script.onBoom();
                        isLeft = false;

                    }
                    else
                    {
                        Instantiate(endLeft, new Vector3(listLeft[i], y, 10), Quaternion.identity);
                    }
                }
            }
        }

        // Nổ bom theo hướng bên trên
        if (listTop.Count != 0)
        {
            for (int i = 0; i < listTop.Count; i++)
            {
                if (i != listTop.Count - 1)
                {
                    Instantiate(top, new Vector3(x, listTop[i], 10), Quaternion.identity);
                }
                else
                {
                    if (isTop == true)
                    {
                        Wall script = BoardManager.mapObjectWall[x, listTop[i]].GetComponent<Wall>();
                        script.onBoom();
                        isTop = false;

                    }
                    else
                    {
                        Instantiate(endTop, new Vector3(x, listTop[i], 10), Quaternion.identity);
                    }
                }
            }
        }

        // Nổ bom theo hướng bên dưới
        if (listBottom.Count != 0)
        {
            for (int i = 0; i < listBottom.Count; i++)
            {
                if (i != listBottom.Count - 1)
                {
                    Instantiate(bottom, new Vector3(x, listBottom[i], 10), Quaternion.identity);
                }
                else
                {
                    if (isBottom == true)
                    {
                        Wall script = BoardManager.mapObjectWall[x, listBottom[i]].GetComponent<Wall>();
                        script.onBoom();
                        isBottom = false;
                    }
                    else
                    {
                        Instantiate(endBottom, new Vector3(x, listBottom[i], 10), Quaternion.identity);
                    }
                }
            }
        }

        // Because of the isExploded guard this runs once per bomb, so the shared SetBomb.dem count
        // drops by exactly one per detonation.
        SetBomb.dem--;

        // Destroy takes effect at the end of the frame; a later trigger, Update or timer in this
        // same frame finds isExploded set.
        Destroy(this.gameObject);

    }

    IEnumerator ActiveBoom()
    {
        // Three seconds after Start the bomb detonates, unless a trigger or Update has already
        // done so.
        yield return new WaitForSeconds(3f);
        OnActiveBoom();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // A collider tagged "boom" entering this bomb's trigger detonates it at once, ahead of its
        // fuse.
        if (coll.gameObject.CompareTag("boom"))
        {
            OnActiveBoom();
        }
    }
}
