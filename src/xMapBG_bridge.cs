/*
 * Copies one layer of the scene 0 chip map, cell by cell, into a BG plane.
 */
using UnityEngine;

internal class xMapBG_bridge {
    /// <summary>
    /// map plane data to BG plane data
    /// </summary>
    public static void copy(int _map_plane,int _bg_plane)
    {
        xFMF_file_import map = xFMF_file_import.obj;
        // The loop bounds come from the importer's last loaded file, not from the chip map. Cells
        // outside the chip map read as 0.
        for(int i = 0;i < map.map_width;i++)
        {
            for(int j = 0; j < map.map_height;j++)
            {
                ushort _ch = xChipMap.scene(0).get_data(_map_plane, i, j);
                xBG.set(_bg_plane, i, j, _ch);
            }
        }
    }

}
