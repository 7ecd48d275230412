/*
 * A row in the upgrade tab for one owned tank; clicking it hands the row to ShopInterface, which
 * stores it as the picked tank and opens that tank's upgrade list.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeItem : MonoBehaviour
{
    public Image Icon;


    private ShopItemTank referece;

    public ShopItemTank Reference {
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

        FindObjectOfType<ShopInterface> ().OnUpgradeTankSelected (this);
    }
    

}
