/*
 * Like the coin source, but reads the Gems count under id kGolds.
 */
using UnityEngine;

public class SHLabelDataSourceGold : SHLabelDataSource
{
    public int length = 0;
    void Start()
    {
        this.datasourceID = "kGolds";
    }

    public override string GetData()
    {
        ulong gems = SHDataShare.Instance.rcvLogin.game.Gems; 
        return SHFormatter.CurrencyFormat((long)gems, this.length);
    }
}
