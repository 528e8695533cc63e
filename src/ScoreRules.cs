/*
 * Merges one vehicle's saved per-level results into a list of per-level dictionaries keyed by
 * VehicleType, keeping higher Price values. Zil131 and FastBoatUS hand better results to each
 * other, and UAZ and Military split a better result with Zil131. List positions stand for levels
 * and are paired by index; only the first min(savedScores.Count, scores.Count) are visited, and
 * null saved entries are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreRules
{
    /// <summary>
    /// In one list is VehicleType.ZIL131, UAZ, GIVE, ZIL_BOAT; UAZ + GIVE conflicts, ZIL_BOAT ignored totally
    /// </summary>
    public static void ApplyScores(VehicleType vehicleType, List<LevelScoreData> savedScores, ref List<SerializableDictionary<VehicleType, LevelScoreData>> scores)
    {
        for (int i = 0; i < (savedScores.Count < scores.Count ? savedScores.Count : scores.Count); ++i)
        {
            var highScoreData = savedScores[i];
            if (highScoreData == null)
            {
                continue;
            }
            // A missing entry gets a placeholder with Price -1, so any saved Price of 0 or more
            // beats it.
            if(!scores[i].ContainsKey(vehicleType))
            {
                scores[i].Add(vehicleType, new LevelScoreData(-1, 0.0f));
            }
            var scoreData = scores[i][vehicleType];
            Debug.Log("NEW ZIL R R" + vehicleType);

            // A better Zil131 result is stored under FastBoatUS, and the reverse below; the
            // vehicle's own entry is left as it was. Example: saved Zil131 Price 50 against stored
            // 10 sets scores[i][FastBoatUS] to the saved data.
            if (vehicleType == VehicleType.Zil131 && highScoreData.Price > scoreData.Price)
            {
                scores[i][VehicleType.FastBoatUS] = highScoreData;
                continue;
            }
            if (vehicleType == VehicleType.FastBoatUS && highScoreData.Price > scoreData.Price)
            {
                scores[i][VehicleType.Zil131] = highScoreData;
                continue;
            }
            if (vehicleType == VehicleType.UAZ)
            {
                if (!scores[i].ContainsKey(VehicleType.Zil131) || scores[i][VehicleType.Zil131].Price < 0.0f)
                {
                    if(highScoreData.Price > scoreData.Price)
                        scores[i][vehicleType] = highScoreData;
                    continue;
                }
                // The saved Price must beat the stored one floored at 0. Example: saved UAZ 80,
                // stored UAZ 30, Zil131 present at 10: Zil131 takes the saved data and Military
                // gets the saved stars with Price 80 - 30 = 50.
                if (highScoreData.Price > (0.0f > scoreData.Price ? 0.0f : scoreData.Price))
                {
                    scores[i][VehicleType.Zil131] = highScoreData;
                    scores[i][VehicleType.Military] = new LevelScoreData(highScoreData.StarCount, highScoreData.Price - scores[i][vehicleType].Price);
                }
                
                //the rest belongs to military
                continue;
            }
            if (vehicleType == VehicleType.Military)
            {
                if (!scores[i].ContainsKey(VehicleType.Zil131) || scores[i][VehicleType.Zil131].Price < 0.0f)
                {
                    if (highScoreData.Price > scoreData.Price)
                        scores[i][vehicleType] = highScoreData;
                    continue;
                }
                if (highScoreData.Price > (0.0f > scoreData.Price ? 0.0f : scoreData.Price))
                {
                    scores[i][VehicleType.Zil131] = highScoreData;
                    scores[i][VehicleType.UAZ] = new LevelScoreData(highScoreData.StarCount, highScoreData.Price - scores[i][vehicleType].Price);
                }
                
                //the rest belongs to uaz
                continue;
            }
            // Any other vehicle simply keeps the higher Price.
            if (highScoreData.Price > scoreData.Price)
            {
                scores[i][vehicleType] = highScoreData;
            }
        }
    }
}
