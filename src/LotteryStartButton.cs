/*
 * Runs a paid lottery: after the cost is paid, it draws lotteryCount prizes from weighted pools
 * and passes them to the LotteryController. Start builds the top-level pool from each
 * LotteryData's weight, zeroing motor entries when every motor is already bought. Each draw first
 * picks an entry with CommonUtil.ChooseProbabilities, then builds a second pool for that entry and
 * picks from it. For motor entries the second pool holds per-motor weights; for other entries it
 * holds level weights that decide the prize amount. Motor draws are limited to one per run, and
 * rejected draws are repeated.
 */
using UnityEngine;
using Common;

public class LotteryStartButton : MonoBehaviour
{
    public UI.LotteryController lotteryController;

    public CostInfo lotteryCostInfo;
    public int lotteryCount;
    public LotteryData[] lotteryDatas;
    private int[] Probabilities;                    //概率池
    private int[] LevelProbabilities;               //等级概率池
    private int[] MotorProbabilities;               //摩托概率池
    public UILabel costLabel;

    /// <summary>
    /// Set by InitLevelAndMotorProbabilities for the motor pool it last built, and read by
    /// LotteryAward to reject motor draws.
    /// </summary>
    private bool allMotorProbabilitiesZero = true;     //摩托概率都为0                   

    void Start()
    {
        InitProbabilities();
        ShowLotteryInfo();
    }

    /// <summary>
    /// 概率初始化
    /// </summary>
    private void InitProbabilities()
    {
        Probabilities = new int[lotteryDatas.Length];
        for (int i = 0; i < Probabilities.Length; i++)
        {
            Probabilities[i] = lotteryDatas[i].probabilities;
            // isAllBought is checked only once, at Start, so this pool reflects motor ownership at
            // that moment.
            if (lotteryDatas[i].type == LotteryAwardType.Motor && MotorShowController.instance.isAllBought())
            {
                Probabilities[i] = 0;
            }
        }
    }

    /// <summary>
    /// 摩托的等级概率初始化
    /// </summary>
    /// <returns></returns>
    private int[] InitLevelAndMotorProbabilities(int lotteryIndex)
    {
        if (lotteryDatas[lotteryIndex].type == LotteryAwardType.Motor)
        {
            // The motor pool indexes GameData.motorDatas with the same i as motorLotteryData. Both
            // arrays must therefore be in the same order, and motorDatas must be at least as long.
            MotorProbabilities = new int[lotteryDatas[lotteryIndex].motorLotteryData.Length];
            for (int i = 0; i < MotorProbabilities.Length; i++)
            {
                // A motor that is unlocked and not hired gets weight 0. Locked or hired motors
                // keep their configured weight.
                if (!GameData.motorDatas[i].isLock && !GameData.motorDatas[i].isHired)
                {
                    MotorProbabilities[i] = 0;
                }
                else
                {
                    MotorProbabilities[i] = lotteryDatas[lotteryIndex].motorLotteryData[i].probabilities;
                }
            }

            //判断摩托概率是否为0
            for (int i = 0; i < MotorProbabilities.Length; i++)
            {
                // The flag ends false at the first nonzero weight and stays true only if every
                // weight is zero. For example, weights 0, 0, 5 leave it false.
                allMotorProbabilitiesZero = true;
                if (MotorProbabilities[i] != 0)
                {
                    allMotorProbabilitiesZero = false;
                    break;
                }
            }

            //抽到最顶级购买的摩托，直接概率置为0；否则下一次抽到顶级摩托
            if (MotorProbabilities[MotorProbabilities.Length - 2] != 0)
            {
                MotorProbabilities[MotorProbabilities.Length - 1] = 0;
            }

            return MotorProbabilities;
        }
        // Non-motor entries copy their level weights unchanged, with no dependence on motor state.
        LevelProbabilities = new int[lotteryDatas[lotteryIndex].lotteryLevelData.Length];
        for (int i = 0; i < LevelProbabilities.Length; i++)
        {
            LevelProbabilities[i] = lotteryDatas[lotteryIndex].lotteryLevelData[i].probabilities;
        }
        return LevelProbabilities;
    }

    /// <summary>
    /// 显示花费信息
    /// </summary>
    private void ShowLotteryInfo()
    {
        // A zero-cost lottery shows "Free" instead of the formatted cost.
        if (lotteryCostInfo.value == 0)
        {
            costLabel.text = "Free";
        }
        else
        {
            lotteryCostInfo.UpdateLabel(costLabel);
        }

    }

    public void StartLottery()
    {
        if (!Interface.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        // The event name joins the cost type and value: Gold costing 100 gives
        // "Button_Click_Gold_100_StartLottery".
        TalkingDataAnalytics.SetEvent("Button_Click_" + lotteryCostInfo.type.ToString() + "_" + lotteryCostInfo.value + "_StartLottery");
        // Prizes from the previous run are cleared before paying, so CalculatAward sees only this
        // run's results.
        lotteryController.lotteryAwardDatas.Clear();
        // CostSuccess runs whenever Cost invokes this callback; the onDone value is not examined.
        lotteryCostInfo.Cost(gameObject, (onDone) =>
        {
            CostSuccess();
        });
    }


    //抽奖来源判断 
    public void CostSuccess()
    {
        SoundManager.instance.PlayBuySuccess();
        // Cost types other than Diamond and Gold leave currentLotteryType unchanged.
        if (lotteryCostInfo.type == CostType.Diamond)
        {
            UI.LotteryAwardShowController.currentLotteryType = LotteryType.DiamondLottery;
        }
        else if (lotteryCostInfo.type == CostType.Gold)
        {
            UI.LotteryAwardShowController.currentLotteryType = LotteryType.GoldLottery;
        }
        LotteryAward();
    }


    /// <summary>
    /// 抽取奖品
    /// </summary>
    private void LotteryAward()
    {
        // Tracks whether a motor was already won in this run, so a run yields at most one motor.
        bool getMotor = false;
        for (int i = 0; i < lotteryCount; i++)
        {
            int index = CommonUtil.ChooseProbabilities(Probabilities);
            // The second pool is rebuilt on every draw. For motor entries, this also refreshes
            // allMotorProbabilitiesZero before the check below uses it.
            int secondIndex = CommonUtil.ChooseProbabilities(InitLevelAndMotorProbabilities(index));//级别或者摩托车概率

            if (lotteryDatas[index].type == LotteryAwardType.Motor)
            {
                if (getMotor || allMotorProbabilitiesZero)
                {
                    // Decrementing i before continue repeats this slot, so the run still yields
                    // exactly lotteryCount prizes. For example, with lotteryCount 10, a second
                    // motor drawn on slot 6 makes slot 6 be drawn again.
                    i--;
                    continue;
                }
                lotteryController.lotteryAwardDatas.Add(new UI.LotteryAwardData(LotteryAwardType.Motor, secondIndex));
                getMotor = true;
            }
            else
            {
                // For non-motor entries, secondIndex selects a level, and that level's
                // lotteryLevelCount is the prize amount.
                lotteryController.lotteryAwardDatas.Add(new UI.LotteryAwardData(lotteryDatas[index].type, lotteryDatas[index].lotteryLevelData[secondIndex].lotteryLevelCount));
            }
        }
        lotteryController.CalculatAward(lotteryCostInfo);
    }

}
