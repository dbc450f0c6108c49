/*
 * Supplies the no-ads product id from the game settings and logs it on every call.
 */
using Kanga.Market;
using UnityEngine;

public class SpillzDropProducts : Products {

    public override string GetNoAdsProduct() {

        var gameSettings = SpillzDropGameSettingsManager.Instance.GetGameSettings();
        Debug.Log(gameSettings.iapProducts.noAdsProductID);
        return gameSettings.iapProducts.noAdsProductID;
    }
}
