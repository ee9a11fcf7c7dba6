/*
 * The instance wrappers switch the map mode; setMapMode redraws every region in Map.regions with
 * its terrain or culture sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    public void setTerrainMapMode()
    {
        setMapMode(Controller.MapMode.Terrain);
    }

    public void setCultureMapMode()
    {
        setMapMode(Controller.MapMode.Culture);
    }

    public static void setMapMode(Controller.MapMode mapMode)
    {
        foreach (Region region in Map.regions)
        {
            region.updateSprite(mapMode);
        }
    }
}
