namespace UI
{
    /// <summary>
    /// A prize of the current draw; for a bike, count is the motor index.
    /// </summary>
    public class LotteryAwardData
    {
        public LotteryAwardType type;
        public int count;

        public LotteryAwardData(LotteryAwardType type, int count)
        {
            this.type = type;
            this.count = count;
        }
    }
}
