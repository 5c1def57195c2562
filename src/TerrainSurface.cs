/*
 * Reads the texture blend at a world point from the active terrain's alphamap, and GetMainTexture
 * picks the strongest layer from it. Without an active terrain or terrain data, the mix is null
 * and the main texture falls back to 0.
 */
using UnityEngine;

public class TerrainSurface : MonoBehaviour
{
    public static float[] GetTextureMix(Vector3 worldPos)
    {
        Terrain terrain = Terrain.activeTerrain;

        if (terrain == null) return null;

        TerrainData terrainData = terrain.terrainData;
        Vector3 terrainPos = terrain.transform.position;

        if (terrainData == null) return null;

        // Map the world offset into alphamap cells: with 1000-unit width and 512 cells, an x
        // offset of 500 gives cell 256. The far edge and points outside take the nearest cell.
        int mapX = Mathf.Clamp((int)(((worldPos.x - terrainPos.x) / terrainData.size.x) * terrainData.alphamapWidth), 0, terrainData.alphamapWidth - 1);

        int mapZ = Mathf.Clamp((int)(((worldPos.z - terrainPos.z) / terrainData.size.z) * terrainData.alphamapHeight), 0, terrainData.alphamapHeight - 1);

        // Only one cell is read, so the first two indices of the result are always 0.
        float[,,] splatmapData = terrainData.GetAlphamaps(mapX, mapZ, 1, 1);

        // The third dimension holds one weight per layer, so four layers give four weights.
        float[] cellMix = new float[splatmapData.GetUpperBound(2) + 1];

        for (int n = 0; n < cellMix.Length; n++)
        {
            cellMix[n] = splatmapData[0, 0, n];
        }

        return cellMix;
    }

    public static int GetMainTexture(Vector3 worldPos)
    {
        float[] mix = GetTextureMix(worldPos);

        if (mix == null) return 0;

        // Because the search starts at 0 and uses a strict comparison, ties keep the lower index,
        // and all-zero weights return 0 just like layer 0.
        float maxMix = 0;
        int maxIndex = 0;

        for (int n = 0; n < mix.Length; n++)
        {
            if (mix[n] > maxMix)
            {
                maxIndex = n;
                maxMix = mix[n];
            }
        }

        return maxIndex;
    }

}
