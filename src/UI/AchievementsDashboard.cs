/*
 * Builds the achievements grid at Start. It places one clone of donor per AchievementType value in
 * rows of columnsCount, and fills each slot with the card loaded from Resources whose type's
 * integer value equals the slot index. The donor is then switched off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class AchievementsDashboard : MonoBehaviour
    {
        public GameObject donor;
        public Transform root;

        public int columnsCount = 5;

        public float distanceHorizontal = 350f;
        public float distanceVertical = 400f;

        private void Start()
        {
            var cards = Resources.LoadAll<AchievementCard>("Achievements");

            int achievementsCount = System.Enum.GetNames(typeof(AchievementType)).Length;

            int row = 0;
            int column = 0;

            for (int i = 0; i < achievementsCount; i++)
            {
                // With columnsCount 5, i = 7 gives row 1 and column 2, so x = (2 - 5 / 2) * 350 =
                // 0 and y = -400. The middle column sits at x = 0.
                row = i / columnsCount;
                column = i % columnsCount;

                float x = (column - columnsCount / 2) * distanceHorizontal;
                float y = -row * distanceVertical;

                Vector3 pos = new Vector3(x, y, 0f);


                Transform item = Instantiate(donor).transform;
                item.parent = root;
                item.localScale = Vector3.one;
                item.localPosition = pos;
                item.localEulerAngles = Vector3.zero;

                // A slot with no matching card gets no LoadData call and keeps the donor's look.
                foreach (var card in cards)
                {
                    if(i == (int)card.type)
                    {
                        LoadData(item.GetComponent<AchieveItem>(), card);

                        break;
                    }
                }
            }

            // Disabled only after cloning, so the clones copy its active state from before this
            // line.
            donor.SetActive(false);

        }
        private void LoadData(AchieveItem item, AchievementCard card)
        {
            item.card = card;
            item.LoadData();
        }

        private void Update()
        {

        }
    }
}
