/*
 * Card record whose identity is its CardDBID alone; Weight plays no part in equality or hashing.
 */
using System;

namespace Common
{
    [Serializable]
    public class PlayerCard
    {

        public override int GetHashCode()
        {
            return CardDBID;
        }

        public override bool Equals(object obj)
        {
            // A null argument or any object that is not a PlayerCard falls through to false.
            PlayerCard otherCard = obj as PlayerCard;
            if (otherCard != null)
            {
                return otherCard.CardDBID == this.CardDBID;
            }

            return false;
        }

        public int CardDBID { get; set; }
        public int Weight { get; set; }
    };

}
