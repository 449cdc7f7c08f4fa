/*
 * Data asset holding one booster's type, two sprites, duration and cost.
 */
using UnityEngine;

namespace UI.Shop.Boosters
{
    public class BoosterItem : ScriptableObject
    {
        public BoosterType type;
        public Sprite image;
        public Sprite image2;
        public int duration;
        public int cost;
    }
}
