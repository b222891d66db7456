/*
 * Holds one item row whose public fields are copied unchanged from the constructor and stay
 * writable afterwards.
 */
using UnityEngine;

class gamedata
{
    public int id;
    public string name;
    public int ea;
    public int nowprice;
    public int pay;
    public int price;
    public int upspirce;
    public int upepirce;
    public string sub;
    public int usetime;
    public float ability;
    public float plus;

    /// <summary>
    /// Arguments map by position only, so swapping two int parameters still compiles but stores the
    /// values in the wrong fields.
    /// </summary>
    public gamedata(int _id, string _name, int _ea, int _nowprice, int _pay, int _price, int _upspirce, int _upepirce, string _sub, int _usetime, float _ability, float _plus)
    {
        id = _id;
        name = _name;
        ea = _ea;
        nowprice = _nowprice;
        pay = _pay;
        price = _price;
        upspirce = _upspirce;
        upepirce = _upepirce;
        sub = _sub;
        usetime = _usetime;
        ability = _ability;
        plus = _plus;
    }
}
