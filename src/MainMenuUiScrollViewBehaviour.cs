/*
 * Base for scroll lists of MainMenuUiScrollViewItem objects. It hides a template item, keeps the
 * spawned items in _scrollViewItems and tracks one selected item. Selection goes through
 * SelectScrollViewitem, which clears every highlight and then sets SelectedWeaponShopScrollItem;
 * that setter calls OnScrollViewChangeItem to highlight the new item. Subclasses override
 * GenerateScrollView and the other virtual hooks, and the base GenerateScrollView only destroys
 * the current items.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MainMenuUiScrollViewBehaviour : MonoBehaviour {
    public List<MainMenuUiScrollViewItem> _scrollViewItems = new List<MainMenuUiScrollViewItem>();

    public RectTransform _ContentTransform;
    public RectTransform _scrollView;
    public GameObject _scrollViewItem;
    protected MainMenuUiScrollViewItem _selectedWeaponShopScrollItem;

    [Header("Нельзя выдклять тоже самое?")]
    public bool SkipDublicatedSelections = true;

    public MainMenuUiScrollViewItem SelectedWeaponShopScrollItem {
        get {
            return _selectedWeaponShopScrollItem;
        }
        set {
            // With SkipDublicatedSelections on, assigning the current item again does nothing, so
            // OnScrollViewChangeItem runs only on a real change.
            if (SkipDublicatedSelections && _selectedWeaponShopScrollItem == value) {
                return;
            }

            _selectedWeaponShopScrollItem = value;
            OnScrollViewChangeItem(_selectedWeaponShopScrollItem);
        }
    }


    protected virtual void Awake() {
        if (_scrollViewItem == null) {
            // When no template is assigned, the first child of _scrollView becomes the template,
            // so the view needs at least one child.
            _scrollViewItem = _scrollView.transform.GetChild(0).gameObject;
        }

        if (_scrollViewItem != null) {
            // The template stays inactive so it never shows up as a list entry.
            _scrollViewItem.gameObject.SetActive(false);
        }
    }

    protected virtual void OnScrollViewChangeItem(MainMenuUiScrollViewItem selectedItem) {
        if (selectedItem == null) {
            return;
        }

        selectedItem.IsSelected = true;
    }

    public virtual void GenerateScrollView() {
        DestroyScrollViewItems();
    }

    public void SelectFirstScrollViewIteIfEmpty() {
        // A selected item whose object has been destroyed compares equal to null under Unity's
        // equality, so it counts as no selection.
        if (SelectedWeaponShopScrollItem != null) { return; }
        if (_scrollViewItems.Count == 0) { return; }

        SelectScrollViewitem(_scrollViewItems.First<MainMenuUiScrollViewItem>());
    }

    public void SelectScrollViewitem(MainMenuUiScrollViewItem item) {
        // A repeat selection that the setter skips keeps its highlight.
        if (SkipDublicatedSelections && _selectedWeaponShopScrollItem == item) {
            return;
        }

        DeselectScrollViewItems();
        SelectedWeaponShopScrollItem = item;
    }

    protected void DestroyScrollViewItems() {
        foreach (MainMenuUiScrollViewItem swi in _scrollViewItems) {
            // Entries whose objects are already destroyed are skipped, and the list is emptied
            // either way.
            if (swi == null) {
                continue;
            }

            Destroy(swi.gameObject);
        }

        _scrollViewItems.Clear();
    }

    protected virtual void DeselectScrollViewItems() {
        foreach (MainMenuUiScrollViewItem swi in _scrollViewItems) {
            swi.IsSelected = false;
        }
    }

    protected virtual void SelectMarkUsedItem() {
    
    }

}
