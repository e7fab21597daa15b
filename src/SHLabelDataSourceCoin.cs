/*
 * Supplies the player's coin count from the login data under id kCoins, shortened to length
 * characters; the id is set only in Start.
 */
using UnityEngine;

public class SHLabelDataSourceCoin : SHLabelDataSource
{
    public int length = 0;
    // Use this for initialization
    void Start()
    {
        this.datasourceID = "kCoins";
    }

    public override string GetData()
    {
        ulong coins = SHDataShare.Instance.rcvLogin.game.Coins; ;
        return SHFormatter.CurrencyFormat((long)coins, this.length);
    }
}
