/*
 * Holds the current level's grid, where 1 is a wall, and answers movement queries: walkability,
 * the next step toward a target, and clamping inside the border. CreateMap stores the grid and
 * hands the same array to AStartFindPath. SaveSDF can then precompute each cell's step distance to
 * the nearest wall, which CanWalk uses instead of the raw grid once present. BaseGenerator builds
 * such grids with walls on the border and random decorations written as 1 (blocking) or 2
 * (walkable).
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 当前地图的格子：哪里能走；SaveSDF 算出每格到最近墙的距离
/// </summary>
public class MapManager : Singleton<MapManager>
{
    public int nWidth;
    public int nHeight;
    // 1 为墙
    public int[,] m_arrGrid;
    // 每格到最近墙的格数
    public int[,] m_arrSDF;

    public void CreateMap(float fWidth, float fHeight, int[,] arrGrid)
    {
        // Sizes are truncated, so 20.7 becomes 20; the loops below index the grid with them, so
        // they must not exceed its dimensions.
        nWidth = (int)fWidth;
        nHeight = (int)fHeight;
        m_arrGrid = arrGrid;
        // Drops any old distance field, so CanWalk reads the raw grid until SaveSDF runs again.
        m_arrSDF = null;
        Singleton<AStartFindPath>.Instance.Init(arrGrid);
    }

    public void SaveSDF()
    {
        if (m_arrGrid == null)
        {
            return;
        }
        // Multi-source breadth-first search: every wall starts at 0 and is queued, and each
        // neighbour gets one more than the cell it was reached from. A free cell two steps from a
        // wall ends at 2. Cells with no reachable wall stay int.MaxValue, and only finite values
        // are incremented, so nothing overflows.
        m_arrSDF = new int[nWidth, nHeight];
        Queue<Vector2Int> queue = new Queue<Vector2Int>();
        for (int x = 0; x < nWidth; x++)
        {
            for (int y = 0; y < nHeight; y++)
            {
                m_arrSDF[x, y] = m_arrGrid[x, y] == 1 ? 0 : int.MaxValue;
                if (m_arrGrid[x, y] == 1)
                {
                    queue.Enqueue(new Vector2Int(x, y));
                }
            }
        }
        int[] arrDX = { 1, -1, 0, 0 };
        int[] arrDY = { 0, 0, 1, -1 };
        while (queue.Count > 0)
        {
            Vector2Int v = queue.Dequeue();
            for (int i = 0; i < 4; i++)
            {
                int x = v.x + arrDX[i];
                int y = v.y + arrDY[i];
                // Only four neighbours are checked, so distances count grid steps, not
                // straight-line length.
                if (x >= 0 && y >= 0 && x < nWidth && y < nHeight && m_arrSDF[x, y] > m_arrSDF[v.x, v.y] + 1)
                {
                    m_arrSDF[x, y] = m_arrSDF[v.x, v.y] + 1;
                    queue.Enqueue(new Vector2Int(x, y));
                }
            }
        }
    }

    /// <summary>
    /// 这个点在地图里且不在墙里（还没有地图时处处可走）
    /// </summary>
    public bool CanWalk(Vector2 vPos)
    {
        if (m_arrGrid == null)
        {
            return true;
        }
        int x = (int)vPos.x;
        int y = (int)vPos.y;
        // Compares the float values, not the truncated ints, because the cast turns -0.5 into 0,
        // which would pass as inside.
        if (vPos.x < 0 || vPos.y < 0 || x >= nWidth || y >= nHeight)
        {
            return false;
        }
        // With the field, walkable means a distance above 0, that is, not a wall; grid value 2
        // counts as walkable either way.
        return m_arrSDF != null ? m_arrSDF[x, y] > 0 : m_arrGrid[x, y] != 1;
    }

    /// <summary>
    /// 从 vFrom 去 vTo 先朝哪走：直线上没有墙就直走；否则沿格子的最短路走向下一格的中心（走不到时直走）
    /// </summary>
    public Vector2 NextStep(Vector2 vFrom, Vector2 vTo)
    {
        float fDist = Vector2.Distance(vFrom, vTo);
        bool bClear = true;
        // Samples the straight line every 0.25 units; a zero distance skips the loop, leaves
        // bClear true and returns vTo.
        for (float f = 0; bClear && f < fDist; f += 0.25f)
        {
            bClear = CanWalk(new Vector2(vFrom.x + (vTo.x - vFrom.x) * f / fDist, vFrom.y + (vTo.y - vFrom.y) * f / fDist));
        }
        // Heads straight at vTo when there is no grid, when the line is clear, or when either end
        // is blocked.
        if (m_arrGrid == null || bClear || !CanWalk(vFrom) || !CanWalk(vTo))
        {
            return vTo;
        }
        // 从终点那格往外一圈圈数步数，直到起点那格
        int[,] arrStep = new int[nWidth, nHeight];
        Queue<Vector2Int> queue = new Queue<Vector2Int>();
        queue.Enqueue(new Vector2Int((int)vTo.x, (int)vTo.y));
        // The target cell starts at 1 so that 0 means unvisited, and each ring outward is one
        // higher. The search stops as soon as the start cell is numbered.
        arrStep[(int)vTo.x, (int)vTo.y] = 1;
        int[] arrDX = { 1, -1, 0, 0 };
        int[] arrDY = { 0, 0, 1, -1 };
        int nFromX = (int)vFrom.x, nFromY = (int)vFrom.y;
        while (queue.Count > 0 && arrStep[nFromX, nFromY] == 0)
        {
            Vector2Int v = queue.Dequeue();
            for (int i = 0; i < 4; i++)
            {
                int x = v.x + arrDX[i];
                int y = v.y + arrDY[i];
                // Checking walkability at the cell centre also rejects cells outside the map, so
                // arrStep is never indexed out of range.
                if (CanWalk(new Vector2(x + 0.5f, y + 0.5f)) && arrStep[x, y] == 0)
                {
                    arrStep[x, y] = arrStep[v.x, v.y] + 1;
                    queue.Enqueue(new Vector2Int(x, y));
                }
            }
        }
        // Returns the centre of a neighbour one step closer to the target; a start cell numbered 5
        // moves to a neighbour numbered 4. If the start was never reached, this loop is skipped
        // and vTo is returned.
        for (int i = 0; i < 4 && arrStep[nFromX, nFromY] > 0; i++)
        {
            int x = nFromX + arrDX[i];
            int y = nFromY + arrDY[i];
            if (CanWalk(new Vector2(x + 0.5f, y + 0.5f)) && arrStep[x, y] == arrStep[nFromX, nFromY] - 1)
            {
                return new Vector2(x + 0.5f, y + 0.5f);
            }
        }
        return vTo;
    }

    // 拉回到四周墙以内
    public Vector3 ClampInMap(Vector3 vPos)
    {
        if (m_arrGrid == null)
        {
            return vPos;
        }
        // Keeps positions 1.5 units from each edge: a width of 20 allows x from 1.5 to 18.5, clear
        // of border walls 0 and 19.
        return new Vector3(Mathf.Clamp(vPos.x, 1.5f, nWidth - 1.5f), Mathf.Clamp(vPos.y, 1.5f, nHeight - 1.5f), vPos.z);
    }

    public void Release()
    {
        m_arrGrid = null;
        m_arrSDF = null;
        nWidth = 0;
        nHeight = 0;
    }

    struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int _x, int _y)
        {
            x = _x;
            y = _y;
        }
    }
}

public class NodeItem
{
    public int x;
    public int y;
    public bool bWall;
}

/// <summary>
/// 寻路用的格子（跟着地图的格子数据变）
/// </summary>
public class AStartFindPath
{
    private int[,] m_arrGrid;

    public void Init(int[,] arrGrid)
    {
        // Keeps the array MapManager passed in, not a copy.
        m_arrGrid = arrGrid;
    }

    // 点所在的格子，地图外为空
    public NodeItem getItem(Vector2 vPos)
    {
        // Negative positions are rejected before the cast, for the same truncation reason as in
        // CanWalk.
        if (m_arrGrid == null || vPos.x < 0 || vPos.y < 0)
        {
            return null;
        }
        int x = (int)vPos.x;
        int y = (int)vPos.y;
        if (x >= m_arrGrid.GetLength(0) || y >= m_arrGrid.GetLength(1))
        {
            return null;
        }
        // A new node is made on each call, so changing it never touches the grid.
        return new NodeItem { x = x, y = y, bWall = m_arrGrid[x, y] == 1 };
    }
}

/// <summary>
/// 关卡生成：按宽高铺格子，四周是墙；按要求摆装饰（2格、4格是障碍，地面装饰和九宫刷怪点不挡路）
/// </summary>
public class BaseGenerator : MonoBehaviour
{
    public float levelWidth = 20;
    public float levelHeight = 14;
    public int[,] grid;
    private List<GameObject> m_ltDecorate = new List<GameObject>();

    public void Init()
    {
        grid = new int[(int)levelWidth, (int)levelHeight];
    }

    public void CreateMap()
    {
        // Destroys the previous layout's decorations; Init must already have created grid.
        Release();
        int nW = grid.GetLength(0);
        int nH = grid.GetLength(1);
        for (int x = 0; x < nW; x++)
        {
            for (int y = 0; y < nH; y++)
            {
                // Border cells become walls, and every inner cell is cleared to 0.
                grid[x, y] = (x == 0 || y == 0 || x == nW - 1 || y == nH - 1) ? 1 : 0;
            }
        }
    }

    public void CreateTwoDecorate(int nCount, List<Vector2> ltPos, List<string> ltPath)
    {
        // The four entry points differ only in block size and blocking: 2x1 and 2x2 write walls,
        // while the 2x2 floor and 3x3 pieces stay walkable.
        CreateDecorate(nCount, 2, 1, true, ltPos, ltPath);
    }

    public void CreateFourDecorate(int nCount, List<Vector2> ltPos, List<string> ltPath)
    {
        CreateDecorate(nCount, 2, 2, true, ltPos, ltPath);
    }

    public void CreateFourFloor(int nCount, List<Vector2> ltPos, List<string> ltPath)
    {
        CreateDecorate(nCount, 2, 2, false, ltPos, ltPath);
    }

    public void CreateNineDecorate(int nCount, List<Vector2> ltPos, List<string> ltPath)
    {
        CreateDecorate(nCount, 3, 3, false, ltPos, ltPath);
    }

    /// <summary>
    /// 在空地上摆 nCount 个 nW×nH 的装饰（离中心出生点远一点），把位置加进 ltPos
    /// </summary>
    private void CreateDecorate(int nCount, int nW, int nH, bool bWall, List<Vector2> ltPos, List<string> ltPath)
    {
        int nGridW = grid.GetLength(0);
        int nGridH = grid.GetLength(1);
        Vector2 vCenter = new Vector2(nGridW / 2f, nGridH / 2f);
        // Allows at most 100 attempts in total, so fewer than nCount pieces are placed when space
        // runs out.
        for (int n = 0, nTry = 0; n < nCount && nTry < 100; nTry++)
        {
            // Integer Random.Range excludes its maximum, so x0 runs from 1 to nGridW - nW - 1 and
            // the block stops before the right border; width 20 with nW 2 gives x0 from 1 to 17,
            // covering up to column 18.
            int x0 = Random.Range(1, nGridW - nW);
            int y0 = Random.Range(1, nGridH - nH);
            // The distance is taken from the block's corner, not its centre, and anything closer
            // than 3 to the map centre is rejected.
            if (!IsFree(x0, y0, nW, nH) || Vector2.Distance(new Vector2(x0, y0), vCenter) < 3)
            {
                continue;
            }
            for (int x = x0; x < x0 + nW; x++)
            {
                for (int y = y0; y < y0 + nH; y++)
                {
                    // Walkable pieces are written as 2, so IsFree (which wants 0) keeps later
                    // pieces off them while CanWalk still lets units pass.
                    grid[x, y] = bWall ? 1 : 2;
                }
            }
            Vector2 vPos = new Vector2(x0 + nW / 2f, y0 + nH / 2f);
            ltPos.Add(vPos);
            // The position is recorded even when no prefab paths are given.
            if (ltPath != null && ltPath.Count > 0)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(ltPath[Random.Range(0, ltPath.Count)], transform);
                if (aObj != null)
                {
                    aObj.transform.position = vPos;
                    m_ltDecorate.Add(aObj);
                }
            }
            n++;
        }
    }

    private bool IsFree(int x0, int y0, int nW, int nH)
    {
        for (int x = x0; x < x0 + nW; x++)
        {
            for (int y = y0; y < y0 + nH; y++)
            {
                if (grid[x, y] != 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public void Release()
    {
        foreach (GameObject a in m_ltDecorate)
        {
            Destroy(a);
        }
        m_ltDecorate.Clear();
    }
}
