/*
 * Sets up NGUI screen scaling for landscape play and provides name-based child lookup;
 * IpadGUICamera adjusts its UIRoot and the orthographic size of the object named Camera on Awake.
 */
using UnityEngine;

public class IpadGUICamera : MonoBehaviour
{
    void Awake()
    {
        UIRoot root = GetComponent<UIRoot>();

        root.automatic = true;
        root.manualHeight = 800;
        root.minimumHeight = 320;
        root.maximumHeight = 1500;

        float h = Screen.height;
        float w = Screen.width;

        // Swaps the sides so w is always the longer one, which makes the math below independent of
        // device orientation.
        if (h > w)
        {
            h = Screen.width;
            w = Screen.height;
        }

        GameObject obj = GameObject.Find("Camera");
        Camera pCamera = obj.GetComponent<Camera>();
        // 기준 1:1.664
        // 기준에 차이나는 높이 또는 넓이를 측정한다
        float height = root.manualHeight / w;
        float width = 480f / h;
        // Takes the larger ratio; on 1024x768, 800/1024 = 0.78125 beats 480/768 = 0.625, so the
        // size becomes 0.78125.
        float scale = height > width ? height : width;

        pCamera.orthographicSize = scale;
    }
}

public class ObjectTools
{

    static public GameObject findChild(GameObject pRoot, string pName)
    {
        // Results include pRoot itself; the first name match wins, and null comes back if nothing
        // matches.
        Transform[] pChilds = pRoot.GetComponentsInChildren<Transform>();

        foreach (Transform pChild in pChilds)
        {
            if (pChild != null && pChild.name == pName)
            {
                return pChild.gameObject;
            }
        }

        return null;
    }

    static public GameObject findChild(GameObject pRoot, string pName, bool includeInactive)
    {
        Transform[] pChilds = pRoot.GetComponentsInChildren<Transform>(includeInactive);

        foreach (Transform pChild in pChilds)
        {
            if (pChild != null && pChild.name == pName)
            {
                return pChild.gameObject;
            }
        }

        return null;
    }

}
