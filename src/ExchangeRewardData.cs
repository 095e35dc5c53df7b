/*
 * Serializable container for one int array, preallocated with 13 zeroed slots.
 */
using System;

[Serializable]
public class ExchangeRewardData
{
    public int[] exchangeRewardsArray = new int[13];
}
