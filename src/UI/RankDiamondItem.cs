/*
 * Plain record for one diamond row: rank, nickname, level, icon id and count.
 */
namespace UI
{
    public class RankDiamondItem
    {
        public int ranking;
        public string nickname;
        public int level;
        public int iconId;
        public int count;
    }
}
