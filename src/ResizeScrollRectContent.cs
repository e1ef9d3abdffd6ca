/*
 * Lays out a scroll list's children in 40-unit rows, active ones first, and sizes the content to
 * 40 per active child; callers zero activeItemCountInContent first, since ResizeIt adds to it.
 */
using System;
using UnityEngine;

public class ResizeScrollRectContent : MonoBehaviour
{
    public Int32 activeItemCountInContent = 0;
    public Transform rootTransformForDetach;
    Transform[] childs;

    // Use this for initialization
    void Start()
    {
        ResizeIt();
    }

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
        // Re-adding each child in sorted order also rewrites the sibling order, so the hierarchy
        // matches the layout.
        transform.DetachChildren();
        GetComponent<RectTransform>().sizeDelta = new Vector2(164, activeItemCountInContent * 40);

        // bubble_sort swaps only an active child that follows an inactive one, so [inactive A,
        // active B, active C] becomes B, C, A; with height 80, they land at y -20, -60 and -100.
        childs = bubble_sort(childs);
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].SetParent(transform);
            childs[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -20 - (i * 40));
        }

        activeItemCountInContent = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
