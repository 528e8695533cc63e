/*
 * Fills the vehicle info texts. LoadCarInfo looks for the first inspector entry whose vehicle type
 * and difficulty both match, then writes its speed, weight and length with their unit strings, and
 * its steering and axle values as they are.
 */
using UnityEngine;

public class InfoPanel : MonoBehaviour {
    public InfoPanel.InputFields inputFields;
    public InfoPanel.Units units;
    public VehicleType previewCarType;
    public InfoPanel.VehicleInfo[] vehicleInfos;

    /// <summary>
    /// The nested classes are serializable so their fields can be set in the inspector.
    /// </summary>
    [System.Serializable]
    public class InputFields
    {
        public exSpriteFont speed;
        public exSpriteFont steering;
        public exSpriteFont axles;
        public exSpriteFont weight;
        public exSpriteFont lenght;
    }

    [System.Serializable]
    public class Units
    {
        public string speed;
        public string weight;
        public string length;
    }

    [System.Serializable]
    public class VehicleInfo
    {
        public GameDifficulty gameMode;
        public VehicleType carType;
        public float speed;
        public string steering;
        public float length;
        public float weight;
        public float axles;
    }

    public void LoadCarInfo(VehicleType type, GameDifficulty mode)
    {
        // The first match wins; if nothing matches, the fields keep whatever text they had.
        foreach (InfoPanel.VehicleInfo info in vehicleInfos)
        {
            if (info.carType == type && info.gameMode == mode)
            {
                ApplyInfo(info);
                return;
            }
        }
    }

    private void ApplyInfo(InfoPanel.VehicleInfo info)
    {
        // A speed of 120 with unit "km/h" shows as "120 km/h"; the number is formatted with the
        // current culture.
        inputFields.speed.Text = info.speed + " " + units.speed;
        inputFields.steering.Text = info.steering;
        // The axle count has no unit.
        inputFields.axles.Text = info.axles.ToString();
        inputFields.weight.Text = info.weight + " " + units.weight;
        inputFields.lenght.Text = info.length + " " + units.length;
    }
}
