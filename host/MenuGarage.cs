using UnityEngine;
using UI;
using static Scene;

// The garage: the 15 bikes, their boards, weapons and props.
public static partial class Scenes
{
    static readonly int[] motorGrades = { 0, 0, 1, 1, 1, 2, 2, 3, 3, 4, 4, 3, 4, 5, 5 };

    static void BuildGarage(MenuRootController menuRoot)
    {
        GameObject garage = Obj("Garage", ui);
        garage.AddComponent<GarageManager>();
        MotorShowController show = Fill<MotorShowController>(garage, "MotorShowController");
        show.planeFrame.AddComponent<RotationAnimation>();
        show.Motors = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            GameObject motor = Obj("Motor" + i, show.gameObject);
            motor.AddComponent<TweenPosition>();
            motor.AddComponent<RotationAnimation>();
            MotorData data = motor.AddComponent<MotorData>();
            data.motorIndex = i;
            data.motorName = CommonUtil.GetMotorNameByMotorId(i);
            data.motorType = (MotorType)i;
            data.motorGrade = motorGrades[i];
            data.unLockCost = i < 9 ? Cost(CostType.Gold, 2000 * i) : Cost(CostType.Diamond, 100 * i);
            data.hiredCost = Cost(CostType.Gold, 200 + 50 * i);
            data.allUpdateCost = Cost(CostType.Diamond, 50 + 10 * i);
            data.handselCost = Cost(CostType.Diamond, 10 * i);
            data.promoCost = Cost(CostType.Yuan, 6);
            data.motorUnits = new MotorUnit[4];
            for (int u = 0; u < 4; u++)
            {
                MotorUnitGradeInfo[] grades = new MotorUnitGradeInfo[6];
                for (int g = 0; g < 6; g++)
                {
                    grades[g] = new MotorUnitGradeInfo { unitValue = 100 + 10 * i + 15 * g, buyCost = Cost(CostType.Gold, 300 * (g + 1) + 100 * i) };
                }
                data.motorUnits[u] = new MotorUnit { type = (MotorUnitType)u, unitGradeInfos = grades };
            }
            show.Motors[i] = motor;
        }

        GameObject top = TopBar();
        GameObject garageMenu = MenuOf(MenuType.GARAGE, top);
        StartBoard board = Fill<StartBoard>(garageMenu, "StartBoard");
        menuRoot.startBoard = board;
        menuRoot.buyMotor = Button<BuyMotorButton>(garageMenu);
        menuRoot.motorIndexPoints = Fill<MotorIndexPoints>(garageMenu, "MotorIndexPoints");
        MenuOf(MenuType.MOTOR_VIEW, top);
        MenuOf(MenuType.MOTOR_UPDATE, top);

        GameObject weaponMenu = MenuOf(MenuType.WEAPON, top);
        WeaponSelectController weapons = Fill<WeaponSelectController>(weaponMenu, "WeaponSelectController");
        weapons.weapons = new WeaponData[4];
        for (int i = 0; i < 4; i++)
        {
            WeaponData w = Add<WeaponData>(weapons.gameObject, "Weapon" + i);
            w.weaponIndex = i;
            w.type = (WeaponType)i;
            w.weaponName = ((WeaponType)i).ToString();
            w.damageValue = 10 * (i + 1);
            w.buyCost = i == 3 ? Cost(CostType.Diamond, 10) : Cost(CostType.Gold, 200 * i);
            weapons.weapons[i] = w;
        }
        weapons.lotteryController = Fill<LotteryBoardController>(weaponMenu, "LotteryBoardController");
        menuRoot.weaponController = weapons;

        GameObject propMenu = MenuOf(MenuType.PROP, top);
        PropSelectedInfo props = Fill<PropSelectedInfo>(propMenu, "PropSelectedInfo");
        props.weaponController = weapons;
        props.propDatas = new PropData[8];
        for (int i = 0; i < 8; i++)
        {
            PropData p = Add<PropData>(props.gameObject, "Prop" + i);
            p.propIndex = i;
            p.propName = "Prop" + i;
            p.propIconName = "Icon_Prop_" + i;
            p.propInfo = new PropInfo { type = (PropType)i, value = 1 };
            p.buyCost = Cost(i % 2 == 0 ? CostType.Gold : CostType.Diamond, i % 2 == 0 ? 300 : 5);
            props.propDatas[i] = p;
        }
        menuRoot.propInfo = props;
        menuRoot.randomProp = Fill<RandomProp>(propMenu, "RandomProp");
        menuRoot.randomProp.randomPropInfos = new[] { new PropInfo { type = PropType.Coin, value = 2 }, new PropInfo { type = PropType.StartSprint, value = 3 } };
    }
}
