using UnityEngine;

public class UIMaskPanel : MonoSingleMode<UIMaskPanel>
{
    public GameObject UiMaskPanel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowUIMaskPanel()
    {
        UiMaskPanel.SetActive(true);
    }
    public void HideUIMaskPanel()
    {
        UiMaskPanel.SetActive(false);
    }
    /// <summary>
    /// Reports the mask's own active flag, not whether it is active in the hierarchy.
    /// </summary>
    public bool UIMaskPanelActive()
    {
        return UiMaskPanel.activeSelf;
    }
}
