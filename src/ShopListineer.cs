/*
 * Closing the shop asks MenuListineer for the main menu state, which hides the shop and the other
 * panels and shows the main menu.
 */
using UnityEngine;

public class ShopListineer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void closeShopButtonClicked()
    {
        Debug.Log("Close Shop ButTon Clicked");
        MenuListineer.instance.changeState(MenuListineer.States.OnMainMenu);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
