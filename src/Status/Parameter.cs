using UnityEngine;

namespace Status
{
    public class Parameter
    {
        public int id;
        public string name;
        public int hp;
        public int hpMax;
        public int mp;
        public int mpMax;

        public int level;
        public int exp;
        public int gold;

        public int atk;
        public int atk_add;
        public int atk_mul = 1;
        public int def;
        public int def_add;
        public int def_mul = 1;

        /// <summary>
        /// CSV columns are id, name, hpMax, mpMax, exp, gold, atk, def; a short or non-numeric row
        /// throws.
        /// </summary>
        public Parameter(string p)
        {
            string[] s = p.Split(',');
            id = int.Parse(s[0]);
            name = s[1];
            hpMax = int.Parse(s[2]);
            // Starts at full HP and MP.
            hp = hpMax;
            mpMax = int.Parse(s[3]);
            mp = mpMax;
            exp = int.Parse(s[4]);
            gold = int.Parse(s[5]);
            atk = int.Parse(s[6]);
            def = int.Parse(s[7]);
        }

        /// <summary>
        /// atk_mul is a multiplier that starts at 1, so Atk() is atk plus atk_add until it changes.
        /// For example (10+2)*1 gives 12.
        /// </summary>
        public int Atk()
        {
            return Mathf.FloorToInt((atk + atk_add) * atk_mul);
        }

        public int Def()
        {
            // Like Atk(), def plus def_add times the multiplier def_mul.
            return Mathf.FloorToInt((def + def_add) * def_mul);
        }

        public int AddHP(int h)
        {
            // Positive values heal and negative values damage, kept within 0..hpMax. For example
            // hp 5 plus -8 gives 0.
            hp = Mathf.Clamp(hp + h, 0, hpMax);
            return hp;
        }
    }
}
