/*
 * One row of the shop's tank list. Assigning Reference fills in the icon, price colour, bought
 * state and equipped marker; clicking equips an owned tank or tries to buy it through Money and
 * reports the result to ShopInterface.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
	public enum ItemStatus
	{
		NotBought, Bought
	}



	public Image Icon;
	public Text PriceText;
	public GameObject Price;
	public GameObject Bought;


	public GameObject Equiped;

	private ShopItemReference referece;

	public ShopItemReference Reference {
		get {
			return referece;
		}
		set {

			referece = value;
			if (referece != null) {
				PriceText.text = referece.Price.ToString ();
				Icon.sprite = referece.Icon;
				PriceText.color = Money.CanBuyItem (Reference.Price) ? Color.white : Color.red;

				// Counts as bought when saved as owned or when listed in Shop.AlwaysHaveItem.
				Status = referece.HaveThisItem () || FindObjectOfType<Shop>().itemIsDefault(referece.Id) ? ItemStatus.Bought : ItemStatus.NotBought;

				
				
				PlayerEquipment Eq = FindObjectOfType<PlayerEquipment>();
				if (Eq != null ){
					var isEquipped = Eq.DefaultTank == referece.Id;
					Equiped.gameObject.SetActive(isEquipped);
					// Dividing a Color halves alpha too: Color.green/2 is (0, 0.5, 0, 0.5), a dim,
					// half-transparent green.
					GetComponent<Image>().color = isEquipped ? Color.green/2: Color.white/2;
				}
					
			}
		}
	}

	ItemStatus status;

	ItemStatus Status {
		get {
			return status;
		}
		set {
			status = value;
			Price.gameObject.SetActive (status == ItemStatus.NotBought);
			Bought.gameObject.SetActive (status == ItemStatus.Bought);
		}
	}
	 
	public void OnClick ()
	{ 
		if (Status == ItemStatus.Bought) {

			// Equipping rebuilds the list, so this row is destroyed.
			FindObjectOfType<ShopInterface>().EquipTankPlayer(Reference.Id);

			return;
		}

		if(Reference == null)
			throw new System.NullReferenceException("Ref is null!");

		if (Money.CanBuyItem (Reference.Price)) {
			Money.SpendItem (Reference.Price);

			Reference.UlockItem ();
			
			Debug.Log ("Ok");
			
			// With isTank left true, a purchase also equips the tank.
			FindObjectOfType<ShopInterface> ().OnItemBoyed (Reference.Id);

		} else {
			FindObjectOfType<ShopInterface> ().OnItemBoyedFailed ();
		}

	}


}
