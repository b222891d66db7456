/*
 * Holds one mission's goal and reward, plus the labels and sprite that display it.
 */
using UnityEngine;

public struct Mission
{
    public MISSION_STATE state;
    public MISSION_TYPE type;
    public float type_goal;
    public SHOP_ITEM item;
    public int item_count;
    public UILabel title;
    public UILabel label;
    public UISprite mark;

    public void init()
    {
        state = MISSION_STATE.NULL;
        type = MISSION_TYPE.S_NULL;
        type_goal = 0f;
        item = SHOP_ITEM.NULL;
        item_count = 0;
    }

    public void Set_Data(MISSION_TYPE _type, float _goal, SHOP_ITEM _item, int _count)
    {
        // init clears the data fields first but leaves title, label and mark untouched.
        init();
        type = _type;
        type_goal = _goal;
        item = _item;
        item_count = _count;
    }
}
