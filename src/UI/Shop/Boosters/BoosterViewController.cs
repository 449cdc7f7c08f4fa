/*
 * Shows one booster's image, cost and owned count from its settings item. All three are filled on
 * Start and again whenever the update-view event fires while the object is enabled. UpdateView
 * refreshes only the count, which it reads from AppData by booster type.
 */
using UI.Shop;
using UI.Shop.Gold;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Shop.Boosters
{
    public class BoosterViewController : MonoBehaviour
    {
        public BoosterItem boosterSettings;

        public Text boosterName;
        public Image image;
        public Text costText;
        public Text countText;
    
        void Start(){
            UpdateData();
        }
    
        void OnEnable() {
            EventManager.updateView += UpdateData;
        }
    
        void OnDisable()
        {
            EventManager.updateView -= UpdateData;
        }

        private void UpdateData()
        {
            SetImage(boosterSettings.image);
            SetCost(boosterSettings.cost);
            SetCount(AppData.GetBoosterCount(boosterSettings.type));
        }

        private void SetImage(Sprite sprite)
        {
            // A missing sprite leaves the image's current sprite in place.
            if(sprite != null)
                image.sprite = sprite;
        }

        private void SetCost(int cost)
        {
            costText.text = cost.ToString();
        }

        private void SetCount(int count)
        {
            countText.text = count.ToString();
        }   
    
        public void UpdateView()
        {
            SetCount(AppData.GetBoosterCount(boosterSettings.type));
        }
    }
}
