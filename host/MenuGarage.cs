/*
 * Builds the garage: fifteen bikes under a MotorShowController, the bottom StartBoard, the bike
 * index dots, the upgrade rows, the weapon cards and the prop menu. Each bike's prices and part
 * values come from its index i, part index u and grade g, through fixed formulas and the tables at
 * the top. BuildWeapons sets menuRoot.weaponController before BuildProps reads it. The competition
 * and lottery builds look up the MotorShowController and weapon controller made here, so these
 * must exist before those builds run.
 */
using UnityEngine;
using UI;
using static Scene;

// The garage: the 15 bikes, their boards, the upgrade page, weapons and props.
public static partial class Scenes
{
    /// <summary>
    /// One grade per bike index. Bikes 0 and 1 are grade 0, and bikes 13 and 14 are grade 5.
    /// </summary>
    static readonly int[] motorGrades = { 0, 0, 1, 1, 1, 2, 2, 3, 3, 4, 4, 3, 4, 5, 5 };
    // Per unit (Engine, Brake, Nitrogen, Tire): the value at grade 0 and what each grade adds.
    static readonly float[] unitBases = { 100, 200, 30, 30 }, unitSteps = { 8, 40, 3, 2 };

    static void BuildGarage(MenuRootController menuRoot)
    {
        GameObject garage = Obj("Garage", ui);
        garage.AddComponent<GarageManager>();
        Obj("MotorCamera", garage).AddComponent<MotorCameraController>().promoPosition = new Vector3(-2, 0, 0);
        MotorShowController show = Add<MotorShowController>(garage, "MotorShowController");
        // Bikes slide between these two points. Each slide lasts 0.3 seconds, set on the bike's
        // TweenPosition below.
        show.leftPosition = new Vector3(-10, 0, 0);
        show.rightPosition = new Vector3(10, 0, 0);
        show.Motors = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            GameObject motor = Obj("Motor" + i, show.gameObject);
            TweenPosition slide = motor.AddComponent<TweenPosition>();
            slide.duration = 0.3f;
            // Disabled so the tween does not play when created. When a slide finishes it calls
            // ClosePre on the show controller.
            slide.enabled = false;
            slide.onFinished.Add(new EventDelegate(show, "ClosePre"));
            motor.AddComponent<RotationAnimation>();
            MotorData data = motor.AddComponent<MotorData>();
            data.motorIndex = i;
            data.motorName = CommonUtil.GetMotorNameByMotorId(i);
            data.motorType = (MotorType)i;
            data.motorGrade = motorGrades[i];
            // Three price tiers by index. Bikes 0 to 7 cost 800 gold per step, so bike 3 costs
            // 2400 and bike 0 costs nothing. Bikes 8 to 12 cost 20 diamonds per step, so bike 10
            // costs 200. Bikes 13 and 14 cost 50 lottery per step, so bike 14 costs 700.
            data.unLockCost = i < 8 ? Cost(CostType.Gold, 800 * i) : i < 13 ? Cost(CostType.Diamond, 20 * i) : Cost(CostType.Lottery, 50 * i);
            // Hiring costs 100 + 20i gold (bike 5: 200). Upgrading everything costs 10 + 2i
            // diamonds. The gift price is 10i diamonds, so bike 0's gift costs 0.
            data.hiredCost = Cost(CostType.Gold, 100 + 20 * i);
            data.allUpdateCost = Cost(CostType.Diamond, 10 + 2 * i);
            data.handselCost = Cost(CostType.Diamond, 10 * i);
            // Every promo costs 6 Yuan. The third argument is "M" plus the bike index, such as
            // "M7".
            data.promoCost = Cost(CostType.Yuan, 6, "M" + i);
            data.motorUnits = new MotorUnit[4];
            for (int u = 0; u < 4; u++)
            {
                MotorUnitGradeInfo[] grades = new MotorUnitGradeInfo[6];
                for (int g = 0; g < 6; g++)
                {
                    // Trace for bike 4, unit 0, grade 2: the value is 100 + 8 × 2 + 4 = 120 and
                    // the price is 100 × 2 + 20 × 4 = 280 gold. Each grade of a unit adds its
                    // step, and each later bike adds 1 to the value and 20 gold to the price.
                    grades[g] = new MotorUnitGradeInfo { unitValue = unitBases[u] + unitSteps[u] * g + i, buyCost = Cost(CostType.Gold, 100 * g + 20 * i) };
                }
                // Units are cast from 0 to 3. This order must match the order of unitBases and
                // unitSteps, or the bases go to the wrong part.
                data.motorUnits[u] = new MotorUnit { type = (MotorUnitType)u, unitGradeInfos = grades };
            }
            show.Motors[i] = motor;
        }
        // planeFrame is read only after Fill, and Fill returns the show controller itself.
        Fill(show).planeFrame.AddComponent<RotationAnimation>();

        // The bottom board: one object shown by both the garage and the upgrade page.
        GameObject top = TopBar();
        // The board is a child of menusRoot, not of a menu. It is handed to two menus below.
        GameObject board = Obj("StartBoard", menusRoot, false);
        StartBoard start = menuRoot.startBoard = board.AddComponent<StartBoard>();
        MotorLockTag lockTag = Add<MotorLockTag>(board, "MotorLock");
        lockTag.lockIcon = Label(lockTag.gameObject, "LockIcon", "Locked").gameObject;
        // Both buy buttons share the same lock tag. menuRoot.buyMotor holds only the first.
        start.goBuyMotorButton = BuyButton(board, "BuyMotorButton", lockTag);
        menuRoot.buyMotor = start.goBuyMotorButton.GetComponent<BuyMotorButton>();
        start.goOtherBuyMotorButton = BuyButton(board, "OtherBuyMotorButton", lockTag);
        start.goHireMotorButton = Button<HireMotorButton>(board).gameObject;
        UpdateMotorButton update = Obj("UpdateMotorButton", board).AddComponent<UpdateMotorButton>();
        update.uiButton = update.gameObject.AddComponent<UIButton>();
        update.goTip = Obj("UpdateTip", update.gameObject);
        Label(update.goTip, "TipLabel", "Upgrade your bike to win races!");
        // tipTag points back at the tip that contains this button.
        Button<UpdateTipNoSeeButton>(update.goTip, "UpdateTipNoSee").tipTag = update.goTip;
        start.goUpdateButton = Fill(update).gameObject;
        start.goStartButton = Button<StartButton>(board).gameObject;
        start.goAllUpdateButton = Button<AllUpdateMotorButton>(board).gameObject;
        start.goUpdateMaxButton = Button<UpdateMaxMotorButton>(board).gameObject;
        // A second LotteryButton on the board, besides the one BuildEvents puts on MAIN.
        start.goLotteryButton = Button<LotteryButton>(board).gameObject;

        GameObject garageMenu = MenuOf(MenuType.GARAGE, top, board);
        MotorViewButton view = Button<MotorViewButton>(garageMenu, "MotorView");
        view.rootController = menuRoot;
        view.showController = show;
        // Fifteen dots, one per bike. Each dot's selected marker is an "o" label child.
        MotorIndexPoints points = menuRoot.motorIndexPoints = Add<MotorIndexPoints>(garageMenu, "MotorIndexPoints");
        points.points = new GameObject[15];
        points.selectedPoints = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            points.points[i] = Obj("Point" + i, points.gameObject);
            points.selectedPoints[i] = Label(points.points[i], "Dot", "o").gameObject;
        }
        // MOTOR_VIEW gets only the top bar; no content is built for it here.
        MenuOf(MenuType.MOTOR_VIEW, top);
        BuildUpgradePage(MenuOf(MenuType.MOTOR_UPDATE, top, board));
        BuildWeapons(menuRoot, top);
        BuildProps(menuRoot, top);
    }

    /// <summary> A buy button for the shown bike; its promo tip opens the bike's gift pack. </summary>
    static GameObject BuyButton(GameObject board, string name, MotorLockTag lockTag)
    {
        // The promo tip is its own clickable child carrying BuyGoldGiveMotorButton, apart from the
        // buy button's UIButton. Fill runs last, and the GameObject of its result is returned.
        BuyMotorButton buy = Obj(name, board).AddComponent<BuyMotorButton>();
        buy.gameObject.AddComponent<UIButton>();
        buy.motorLockTag = lockTag;
        buy.tips = Obj("PromoTips", buy.gameObject);
        buy.tips.AddComponent<UIButton>();
        buy.tips.AddComponent<BuyGoldGiveMotorButton>();
        buy.tipsLabel = Label(buy.tips, "TipsLabel");
        buy.tipsDownLabel = Label(buy.tips, "TipsDownLabel");
        return Fill(buy).gameObject;
    }

    /// <summary> One row per part: name, value before and after, grade pips, bars and the "+" button with its cost. </summary>
    static void BuildUpgradePage(GameObject page)
    {
        // One row per unit type 0 to 3. Every component on a row gets that same type.
        for (int u = 0; u < 4; u++)
        {
            MotorUnitType type = (MotorUnitType)u;
            GameObject row = Obj(type + "Row", page);
            UpdateUnitInfo info = row.AddComponent<UpdateUnitInfo>();
            info.type = type;
            info.sprIcon = Add<UISprite>(row, "Icon");
            info.labName = Label(row, "Name");
            UpdateUnitLabel values = row.AddComponent<UpdateUnitLabel>();
            values.type = type;
            values.beforeLabel = Label(row, "Before");
            values.arrow = Label(row, "Arrow", "->").gameObject;
            values.afterLabel = Label(row, "After");
            UpdateUnitProgressBar pips = row.AddComponent<UpdateUnitProgressBar>();
            pips.type = type;
            // Five pips named Pip1 to Pip5, against six grade entries (0 to 5) per unit in
            // BuildGarage.
            pips.progressIns = new GameObject[5];
            for (int g = 0; g < 5; g++)
            {
                pips.progressIns[g] = Label(row, "Pip" + (g + 1), "#").gameObject;
            }
            // Fill returns the MotorUnitProgressBar, so its type is set on the same line.
            Fill(row.AddComponent<MotorUnitProgressBar>()).type = type;
            UpdateUnitButton up = row.AddComponent<UpdateUnitButton>();
            up.type = type;
            up.updateButton = Add<UIButton>(row, type + "Up");
            // The upgrade button is a separate child, named after the unit type plus "Up", that
            // calls UpdateUnit.
            up.updateButton.onClick.Add(new EventDelegate(up, "UpdateUnit"));
            up.costLabel = Label(up.updateButton.gameObject, "Cost");
            up.costIcon = Add<UISprite>(up.updateButton.gameObject, "CostIcon");
            up.maxTag = Label(row, "MaxTag", "MAX").gameObject;
        }
    }

    /// <summary> The weapon cards (opened from MAIN) and the lottery they send a lottery weapon to. </summary>
    static void BuildWeapons(MenuRootController menuRoot, GameObject top)
    {
        GameObject main = menus.Find(m => m.type == MenuType.MAIN).menuItems[0];
        Button<WeaponButton>(main);

        GameObject weaponMenu = MenuOf(MenuType.WEAPON, top);
        WeaponSelectController weapons = Add<WeaponSelectController>(weaponMenu, "WeaponSelectController");
        weapons.weapons = new WeaponData[4];
        // Costs by weapon index: 0 has none, 1 costs 300 gold, 2 is the lottery weapon at 0, and 3
        // costs 10 diamonds.
        CostInfo[] costs = { Cost(CostType.None, 0), Cost(CostType.Gold, 300), Cost(CostType.Lottery, 0), Cost(CostType.Diamond, 10) };
        for (int i = 0; i < 4; i++)
        {
            GameObject card = Obj("Weapon" + i, weapons.gameObject);
            WeaponData w = card.AddComponent<WeaponData>();
            w.weaponIndex = i;
            w.type = (WeaponType)i;
            w.weaponName = ((WeaponType)i).ToString();
            // Damage grows with the index: 10, 20, 30, 40.
            w.damageValue = 10 * (i + 1);
            w.buyCost = costs[i];
            weapons.weapons[i] = w;
            WeaponShowController shown = card.AddComponent<WeaponShowController>();
            shown.weaponData = w;
            shown.selectController = weapons;
            // Clicking the card selects the weapon. The buy and lottery buttons are separate
            // children with their own handlers.
            card.AddComponent<UIButton>().onClick.Add(new EventDelegate(shown, "SelectWeapon"));
            shown.buyButton = Tap(card, "BuyWeapon" + i, shown, "BuyWeapon");
            shown.costLabel = Label(shown.buyButton, "Cost");
            shown.lotteryButton = Tap(card, "LotteryWeapon" + i, shown, "LotteryWeapon");
            shown.foreverTag = Label(card, "Forever", "Forever").gameObject;
            shown.selectedTag = Label(card, "Selected", "Selected").gameObject;
            Fill(shown);
        }
        // Set after the loop. BuildProps and BuildEvents read this field, so this method has to
        // run before them.
        menuRoot.weaponController = weapons;
    }

    /// <summary> The props for the next race, the random prop and the start. </summary>
    static void BuildProps(MenuRootController menuRoot, GameObject top)
    {
        GameObject propMenu = MenuOf(MenuType.PROP, top);
        PropSelectedInfo props = Add<PropSelectedInfo>(propMenu, "PropSelectedInfo");
        props.weaponController = menuRoot.weaponController;
        // Props 1 to 7 at propId - 1; the random draw (prop 0) is not among them.
        props.propDatas = new PropData[7];
        // One value per prop id 0 to 7, such as 3 for prop 1 and 10 for prop 5.
        float[] values = { 0, 3, 0, 0, 2, 10, 0, 0 };
        for (int i = 0; i < 8; i++)
        {
            PropData p = Add<PropData>(props.gameObject, "Prop" + i);
            p.propIndex = i;
            p.propName = ((PropType)i).ToString();
            p.propIconName = "Icon_Prop_" + i;
            p.propInfo = new PropInfo { type = (PropType)i, value = values[i] };
            // Props 2, 5, 6 and 7 cost 2 diamonds. Props 0, 1, 3 and 4 cost 200 gold.
            p.buyCost = i == 2 || i >= 5 ? Cost(CostType.Diamond, 2) : Cost(CostType.Gold, 200);
            if (i > 0)
            {
                props.propDatas[i - 1] = p;
            }
            PropShowController card = p.gameObject.AddComponent<PropShowController>();
            card.propData = p;
            card.numTag = Obj("Prop" + i + "Stock", p.gameObject);
            card.numLabel = Label(card.numTag, "Count");
            // The buy button is made by Tap, and its "Label" child becomes labBuyBtn.
            card.labBuyBtn = Label(Tap(p.gameObject, "BuyProp" + i, card, "BuyProp"), "Label");
            Fill(card);
        }
        menuRoot.propInfo = props;
        RandomProp random = menuRoot.randomProp = Add<RandomProp>(propMenu, "RandomProp");
        // The six outcomes of the random prop, each with its amount.
        random.randomPropInfos = new[]
        {
            new PropInfo { type = PropType.Coin, value = 2 }, new PropInfo { type = PropType.StartSprint, value = 3 },
            new PropInfo { type = PropType.Nitrogen, value = 20 }, new PropInfo { type = PropType.Performance, value = 10 },
            new PropInfo { type = PropType.RevivalSprint, value = 3 }, new PropInfo { type = PropType.Weapon, value = 3 }
        };
        random.infoLabel = Label(random.gameObject, "Info");
        Fill(random);
        Button<StartButton>(propMenu);
    }
}
