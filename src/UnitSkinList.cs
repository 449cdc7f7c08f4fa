/*
 * Asset holding the skin prefabs that SkinController searches by name.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "UnitSkinsList", menuName = "BraraRix/Game/UnitSkinsList", order = 1)]
public class UnitSkinList : ScriptableObject
{
   public List<UnitSkin> skins = new List<UnitSkin>();

   /// <summary>
   /// Linear search by name: the first skin with a matching name wins, and null is returned when
   /// none matches.
   /// </summary>
   public GameObject GetSkinPrefab(string skinName)
   {
      foreach (var skin in skins)
      {
         if (skin.skinName == skinName)
         {
            return skin.gameObject;
         }
      }
      return null;
   }
}
