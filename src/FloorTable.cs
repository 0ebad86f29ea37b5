/*
 * The corridor grids of the floors, by floor index (0 to 3 for floor1 to floor4, 4 for floorb1).
 */
using System.Collections.Generic;

public class FloorTable
{
    public List<FloorData> Datas = new List<FloorData>();
}
