using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A panel with named tabs; opening a tab shows its panel and hides the others.
/// </summary>
public class PanelBase : MonoBehaviour
{
    public List<PanelTab> Tabs = new List<PanelTab>();

    public virtual void Start()
    {
    }

    /// <summary>
    /// Opens the tab with the given Name; an unknown name is only logged.
    /// </summary>
    public void OpenTab(string tabName)
    {
        foreach (PanelTab tab in Tabs)
        {
            if (tab != null && tab.Name == tabName)
            {
                OnTabOpened(tab);
                return;
            }
        }

        Debug.Log("No tab named " + tabName);
    }

    public virtual void OnTabOpened(PanelTab newTab)
    {
        foreach (PanelTab tab in Tabs)
        {
            if (tab != null && tab.Panel != null)
            {
                tab.Panel.SetActive(tab == newTab);
            }
        }
    }
}
