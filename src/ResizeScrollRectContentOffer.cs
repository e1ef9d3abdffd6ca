/*
 * Lays out this UI object's children as a vertical list with the active ones first. ResizeIt runs
 * from Start and is public for later calls. It counts active children and sizes the content to 600
 * wide by 60 per active child. It then reorders the children and places each one 60 units below
 * the last. The counter is zeroed at the end, so each call counts from zero.
 */
using UnityEngine;

public class ResizeScrollRectContentOffer : MonoBehaviour {

    public int activeItemCountInContent;
    public Transform rootTransformForDetach;
	Transform[] childs;

	// Use this for initialization
	void Start () {
	    ResizeIt();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Moves active items ahead of inactive ones and keeps the order within each group; the array
	/// is sorted in place and also returned.
	/// </summary>
	Transform[] bubble_sort(Transform[] dizi)
	{
		
		for(int i = 0;i < dizi.Length -1;i++)
		{
			for(int j = 1;j < dizi.Length -i;j++)
			{
                if( dizi[j].gameObject.activeSelf && !dizi[j-1].gameObject.activeSelf)
                {
                    Transform deger = dizi[j-1];
                    
                    dizi[j-1] = dizi[j];
                    
                    dizi[j] = deger;
                }
			}
		}
		
		return dizi;
	}

	public void ResizeIt()
	{
		childs = new Transform[transform.childCount];
		for (int i = 0; i < this.transform.childCount; i++)
		{
			
			Transform child = this.transform.GetChild(i);
			childs[i] = child;
            if (child.gameObject.activeSelf)
            {
                activeItemCountInContent ++ ;
            }
		}
		// Detaching lets each SetParent below append the child again, so sibling order follows the
		// sorted array.
		transform.DetachChildren();
		transform.GetComponent<RectTransform>().sizeDelta = new Vector2(600,activeItemCountInContent * 60);
		childs = bubble_sort(childs);
		
		
		
		for (int i = 0; i < childs.Length; i++)
			
		{
			
			childs[i].SetParent(transform);		
			
			// Example: index 0 sits at y -30 and index 2 at y -150; inactive children also get
			// slots, after the active ones.
			childs[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,-30-i * 60f);
		}
        activeItemCountInContent = 0;
	}
}
