/*
 * Numbers the level buttons under it and refreshes their lock display.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItemController : MonoSingleMode<LevelItemController>
{
    void Awake()
    {
        Debug.Log("transform.childCount:" + transform.childCount);
        for (int i = 0; i < transform.childCount; i++)
        {
            // Child i is named "Item"+i, which LevelItemClick parses back, and labelled i+1, so
            // "Item0" shows 1; the label is then hidden.
            transform.GetChild(i).name = "Item" + i;
            transform.GetChild(i).GetComponentInChildren<Text>().text = (i + 1).ToString();
            transform.GetChild(i).GetComponentInChildren<Text>().gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        Debug.Log("RefreshAllItem");
    }
    public void RefreshAllItem()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Each child needs a LevelItemClick component, or this call fails.
            transform.GetChild(i).GetComponent<LevelItemClick>().RefeshLockState();
        }
    }
}
