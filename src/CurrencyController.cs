/*
 * Copies cash and gems from the saved state; if the GemsGiven flag is set, it removes 10 gems once
 * and clears the flag, so 25 gems become 15.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CurrencyController {
	public int cash;
	public int gems;
    
	public CurrencyController() {
        cash = GameManager.instance.stateController.currentCurrencyCash;
        gems = GameManager.instance.stateController.currentCurrencyGems;


        if(ObscuredPrefs.GetBool("GemsGiven",false))
        {
            gems = gems - 10;
            ObscuredPrefs.SetBool("GemsGiven", false);
        }

       
	}

    

    

  

}
