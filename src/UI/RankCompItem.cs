/*
 * Plain record for one competition row: rank, nickname, motor id and record time.
 */
namespace UI
{
    public class RankCompItem
    {
        public int ranking;
        public string nickname;
        public int motorId;
        public float recordTime;
    }
}
