// Stand-in for the Android plug-in (push id, offer wall): no push id, the offer wall calls only log.
using UnityEngine;

public class unityplugin
{
	public static readonly unityplugin Instance = new unityplugin();

	public string Get_GCMID()
	{
		return "";
	}

	public void AddPop_Set()
	{
		Debug.Log("unityplugin.AddPop_Set");
	}

	public void AddPop_Click()
	{
		Debug.Log("unityplugin.AddPop_Click");
	}
}
