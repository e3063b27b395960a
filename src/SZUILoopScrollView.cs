/*
 * Makes a fixed set of child sprites under a UIGrid scroll endlessly by moving them around. Awake
 * reads the grid's cell size and arrangement. Start names the children and collects them in child
 * order. Each LateUpdate checks whether the first or the last sprite in that list is visible. When
 * exactly one end is visible, the sprite at the hidden end moves one cell past the visible end and
 * takes that place in the list.
 */
using UnityEngine;
using System.Collections.Generic;


[RequireComponent(typeof(UIGrid))]  
public class SZUILoopScrollView : MonoBehaviour {


    public string perfix = string.Empty;

    private List<UISprite> itemList = new List<UISprite>();

    ///<<每一行 高 宽  方向 
    private Vector4 posParam;
    private Transform cachedTransform;


    void Awake () {
        cachedTransform = this.transform;
        UIGrid grid = GetComponent<UIGrid>();
        float gw = grid.cellWidth;
        float gh = grid.cellHeight;
        // x and y hold the cell width and height, z is 1 only for a horizontal grid and w is 1
        // only for a vertical one, so a shift built from them moves along a single axis.
        posParam = new Vector4(gw,gh, (grid.arrangement == UIGrid.Arrangement.Horizontal)?1:0, (grid.arrangement == UIGrid.Arrangement.Vertical)?1:0);
    }

    // Use this for initialization
    void Start () {
        for (int i = 0; i < this.cachedTransform.childCount; i++) {
            Transform child = this.cachedTransform.GetChild(i);
            // Each child is expected to carry a UISprite; with perfix "row", the fourth child is
            // renamed "row_003".
            UISprite icon = child.GetComponent<UISprite>();
            icon.name = string.Format("{0}_{1:D3}", perfix, itemList.Count);
            itemList.Add(icon);
        }
    }
	
    // Update is called once per frame
    void LateUpdate ()
    {
        // With one sprite or none there is nothing to move.
        if (itemList.Count > 1)
        {
            int resetIndex = -1;                //要改变端的下标
            int insertIndex = -1;               //头部需要插入的下标
            int offset = 0;                     //偏移系数  
            bool headVisible = itemList[0].isVisible;
            bool tailVisible = itemList[itemList.Count - 1].isVisible;
            if (headVisible == tailVisible) //如果两端都不可见  或者 两端都可见 就不用挪动端
                return;

            // Head visible: the tail sprite moves in front of the head. In a vertical grid with
            // cells 100 high and the head at y=0, the tail goes to y=100.
            if (headVisible)
            {
                resetIndex = itemList.Count - 1;
                insertIndex = 0;
                offset = 1;
            }
            else if (tailVisible)
            {
                // Tail visible: the head sprite moves past the tail, for example to the tail's y
                // minus 100 in a vertical grid.
                resetIndex = 0;
                insertIndex = itemList.Count - 1;
                offset = -1;
            }
            ////修改位置
            if (resetIndex > -1)
            {
                UISprite itemToReset = itemList[resetIndex];
                // A row runs towards +x and a column towards -y, so the x shift takes the
                // opposite sign.
                Vector3 postionOffset = new Vector3(-offset * posParam.x * posParam.z, offset * posParam.y * posParam.w, 0);
                itemToReset.cachedTransform.localPosition = itemList[insertIndex].cachedTransform.localPosition + postionOffset;
                //交换数组
                itemList.RemoveAt(resetIndex);
                // The removal happens first, so inserting at Count-1 after removing index 0
                // appends the sprite at the end.
                itemList.Insert(insertIndex, itemToReset);
            }
        }

    }
}
