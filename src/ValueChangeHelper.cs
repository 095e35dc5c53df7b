/*
 * Fills a motor's per-grade unit values from coefficients set in the inspector. The ContextMenu
 * item runs Assign, which reads the MotorData on the same GameObject. For each of the first
 * GameData.motorUnitCount units, Assign applies Equation using the MyClass values at that index.
 */
using UnityEngine;

public class ValueChangeHelper : MonoBehaviour
{
    public MyClass[] s = new MyClass[GameData.motorUnitCount];

    [ContextMenu("赋值")]
    void Assign()
    {
        MotorData m = gameObject.GetComponent<MotorData>();
        Debug.Log(m.motorGrade);
        for (int i = 0 ; i < GameData.motorUnitCount ; i++)
        {
            MotorUnit u = m.motorUnits[i];

            // Unit types other than the four listed are left unchanged.
            switch (u.type)
            {
                case MotorUnitType.Engine:
                    Equation(u, s[i].a, s[i].b, s[i].c, s[i].d, m.motorGrade);
                    break;
                case MotorUnitType.Brake:
                    Equation(u, s[i].a, s[i].b, s[i].c, s[i].d, m.motorGrade);
                    break;
                case MotorUnitType.Nitrogen:
                    Equation(u, s[i].a, s[i].b, s[i].c, s[i].d, m.motorGrade);
                    break;
                case MotorUnitType.Tire:
                    Equation(u, s[i].a, s[i].b, s[i].c, s[i].d, m.motorGrade);
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Grade 0 gets origin, and grades 1 to 5 get origin*rate1 + i*rate2 + grade*rate3. For
    /// example, origin 10, rate1 1.2, rate2 2, rate3 0.5 and grade 3 give 15.5 at i = 1 and 23.5 at
    /// i = 5.
    /// </summary>
    void Equation(MotorUnit unit, float origin, float rate1, float rate2, float rate3, int grade)
    {
        unit.unitGradeInfos[0].unitValue = origin;

        for (int i = 1 ; i < 6 ; i++)
        {
            unit.unitGradeInfos[i].unitValue = origin * rate1 + (i) * rate2 + (grade) * rate3;
        }
    }

    [System.Serializable]
    public class MyClass
    {
        public float a;
        public float b;
        public float c;
        public float d;
    }

}
