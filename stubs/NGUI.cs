// Stand-in for NGUI: the widgets and helpers the scripts use. Widgets hold their state (text,
// sprite, value); nothing is drawn. Clicks arrive as NGUI sends them: OnPress and OnClick messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }

    public static bool GetActive(GameObject go)
    {
        return go && go.activeInHierarchy;
    }

    /// <summary>Instantiates the prefab under the parent with a scale of one.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(0f, 0f, 0f);
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void Destroy(UnityEngine.Object obj)
    {
        if (obj != null)
            UnityEngine.Object.Destroy(obj);
    }
}

public class UIFont : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
    string mText = "";

    /// <summary>As in NGUI, null is kept as an empty text.</summary>
    public string text { get { return mText; } set { mText = value ?? ""; } }

    public UIFont font { get; set; }

    public Color color { get; set; } = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName { get; set; }

    public float alpha { get; set; } = 1f;

    public float fillAmount { get; set; } = 1f;

    public Color color { get; set; } = Color.white;
}

public class UISlicedSprite : UISprite { }

public class UISlider : MonoBehaviour
{
    public float sliderValue { get; set; }
}

/// <summary>Orders its active children by name and lays them out top to bottom.</summary>
public class UITable : MonoBehaviour
{
    public const float RowHeight = 30f;

    public List<Transform> Rows()
    {
        List<Transform> rows = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf)
                rows.Add(transform.GetChild(i));
        return rows.OrderBy(t => t.name, StringComparer.Ordinal).ToList();
    }

    public void Reposition()
    {
        List<Transform> rows = Rows();
        for (int i = 0; i < rows.Count; i++)
            rows[i].localPosition = new Vector3(rows[i].localPosition.x, -i * RowHeight, rows[i].localPosition.z);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
            onPress(gameObject, isPressed);
    }
}

/// <summary>On a click, sends "functionName(this button)" to the target.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (target != null)
            target.SendMessage(functionName, gameObject);
    }
}

public class UICamera : MonoBehaviour
{
    /// <summary>The Camera of the first UICamera in the scene.</summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera cam = UnityEngine.Object.FindObjectOfType<UICamera>();
            return cam != null ? cam.GetComponent<Camera>() : null;
        }
    }
}

public class BetterList<T>
{
    List<T> items = new List<T>();

    public int size { get { return items.Count; } }

    public T this[int i] { get { return items[i]; } set { items[i] = value; } }

    public void Add(T item) { items.Add(item); }

    public void RemoveAt(int index) { items.RemoveAt(index); }
}
