/*
 * Holds references to the shop's return button, coin label and item buttons, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour
{
	public Button returnButton;
	public Text coinsText;
	public Button[] itemButtons;
}
