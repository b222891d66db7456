/*
 * Plain record for one friend-ranking entry, with score, nickname, image URL and a slot for its
 * Texture2D.
 */
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;


public class RankFrindInfo
{
    public string id;
    public int rank;
    public long score;
    public int cgn;
    public int chid;
    public int clv;
    public int pid;
    public bool push;
    public string imgurl;
    public string nickname;
    public Texture2D texture;
}
