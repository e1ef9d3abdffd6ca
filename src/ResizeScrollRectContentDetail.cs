/*
 * Same layout as ResizeScrollRectContent with 149-unit rows, an 800-wide content rect, and each
 * row centred at -74.5 - 149 * index.
 */
using System;
using UnityEngine;

public class ResizeScrollRectContentDetail : MonoBehaviour
{
    public Int32 activeItemCountInContent = 0;
    public Transform rootTransformForDetach;
    Transform[] childs;

    void Start()
    {
        ResizeIt();
    }

    /// <summary>
    /// Moves active children ahead of inactive ones while keeping each group's order; an empty or
    /// one-child array is returned unchanged.
    /// </summary>
    Transform[] bubble_sort(Transform[] dizi)
    {
        for (int i = 0; i < dizi.Length - 1; i++)
        {
            for (int j = 1; j < dizi.Length - i; j++)
            {
                if (dizi[j].gameObject.activeSelf && !dizi[j - 1].gameObject.activeSelf)
                {
                    Transform tmp = dizi[j - 1];
                    dizi[j - 1] = dizi[j];
                    dizi[j] = tmp;
                }
            }
        }
        return dizi;
    }

    /// <summary>
    /// Adds to activeItemCountInContent, so callers zero it first; it is reset to 0 at the end.
    /// </summary>
    public void ResizeIt()
    {
        childs = new Transform[transform.childCount];

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform tr_child = transform.GetChild(i);
            childs[i] = tr_child;

            if (tr_child.gameObject.activeSelf)
            {
                activeItemCountInContent++;
            }
        }
        transform.DetachChildren();
        GetComponent<RectTransform>().sizeDelta = new Vector2(800, activeItemCountInContent * 149f);

        // Example: two active children and one inactive give a height of 298; the active ones sit
        // at -74.5 and -223.5, the inactive one at -372.5.
        childs = bubble_sort(childs);
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].SetParent(transform);
            childs[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -74.5f - (i * 149));
        }

        activeItemCountInContent = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
