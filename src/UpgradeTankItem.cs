/*
 * A row for one upgrade of the picked tank. IsSelected tints the row's Image, and clicking routes
 * through ShopInterface.SelecItem, which deselects every other row and shows this upgrade's
 * description and price.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeTankItem : MonoBehaviour
{
    /// <summary>
    /// Both colours default to white, so selection shows only once they are set in the Inspector.
    /// </summary>
    public Color SelectedColor = new Color(1, 1, 1);
    public Color DeselectedColor = new Color(1, 1, 1);
    public Image Icon;


    bool isSelected = false;

    private ShopItemUpgrade referece;

    public GameObject Equiped;

    public bool IsSelected {
        get {
            return isSelected;
        }
        set {
            isSelected = value;
            GetComponent<Image>().color = isSelected ? SelectedColor : DeselectedColor;

        }
    }

    public ShopItemUpgrade Reference {
        get {
            return referece;
        }
        set {
            
            referece = value;

            if (referece != null) {
                
                Icon.sprite = referece.Icon;

            }
        }
    }
    
  
    public void OnClick ()
    {

        if(Reference == null)
            throw new System.NullReferenceException("Ref is null!");

        FindObjectOfType<ShopInterface> ().SelecItem (this);
    }
}
