/// <summary>
/// Tracks the player's grid cell, facing, floor and scene, reading them from Persistence in Load,
/// and steps across the grid of MasterDatas.Floors[CurrentFloor]. Forward, CheckForward and Back
/// map CurrentDirection to a unit step: Forward means y - 1, Back y + 1, Left x - 1 and Right x +
/// 1, with Back reversing this. Each target cell is checked with the floor's IsValid and GetGrid,
/// and a grid value of 1 means walkable. Forward and Rotate persist their changes at once, while
/// Back changes only the fields and relies on a later Save.
/// </summary>
public class Navigation : Singleton<Navigation>
{
    public int CurrentX;
    public int CurrentY;
    public int CurrentFloor;
    public string CurrentSource;
    public Directions CurrentDirection;
    public string CurrentScene;

    public Navigation()
    {

    }

    public void Load()
    {
        // CurrentFloor is also the index into MasterDatas.Floors used by every movement method, so
        // the loaded value must be a valid floor index.
        CurrentX = Persistence.GetValue<int>(SaveKeys.CurrentX, 10);
        CurrentY = Persistence.GetValue<int>(SaveKeys.CurrentY, 3);
        CurrentScene = Persistence.GetValue<string>(SaveKeys.CurrentScene, "class4f14r");
        CurrentSource = Persistence.GetValue<string>(SaveKeys.CurrentSource, "door1");
        CurrentDirection = Persistence.GetValue<Directions>(SaveKeys.CurrentDirection, Directions.Right);
        CurrentFloor = Persistence.GetValue<int>(SaveKeys.CurrentFloor, 3);
    }

    /// <summary>
    /// Returns 0 when the target is off-grid or blocked. It returns 1 after moving and saving X and
    /// Y, and returns any other nonzero grid value without moving, leaving that case to the caller.
    /// Example: facing Left at (10,3), the target is (9,3); if GetGrid gives 1, the position
    /// becomes (9,3) and is saved.
    /// </summary>
    public int Forward()
    {
        var floor = MasterDatas.Floors[CurrentFloor];
        int axisx = 0;
        int axisy = 0;

        // If CurrentDirection matches none of the four cases, the step stays (0,0) and the current
        // cell itself is tested.
        if(CurrentDirection == Directions.Forward)
        {
            axisx = 0;
            axisy = -1;
        }
        else if(CurrentDirection == Directions.Back)
        {
            axisx = 0;
            axisy = 1;
        }
        else if(CurrentDirection == Directions.Left)
        {
            axisx = -1;
            axisy = 0;
        }
        else if(CurrentDirection == Directions.Right)
        {
            axisx = 1;
            axisy = 0;
        }

        if(floor.IsValid(CurrentX + axisx,CurrentY + axisy))
        {
            var result = floor.GetGrid(CurrentX + axisx,CurrentY + axisy);

            if(result != 0)
            {
                if(result == 1)
                {
                    CurrentX += axisx;
                    CurrentY += axisy;
                    Persistence.SetValue(SaveKeys.CurrentX, CurrentX);
                    Persistence.SetValue(SaveKeys.CurrentY, CurrentY);
                    Persistence.Save();
                }
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// Walks mass steps from a copy of the position without changing any state, and returns true
    /// only if every cell on the way is valid and has value 1. A mass of 0 returns false, while a
    /// negative mass skips the loop and returns true.
    /// </summary>
    public bool CheckForward(int mass)
    {
        var floor = MasterDatas.Floors[CurrentFloor];
        
        if(mass == 0)
        {
            return false;
        }
        int currentx = CurrentX;
        int currenty = CurrentY;

        for(int i = 0; i < mass; i++)
        {
            int axisx = 0;
            int axisy = 0;
            if(CurrentDirection == Directions.Forward)
            {
                axisx = 0;
                axisy = -1;
            }
            else if(CurrentDirection == Directions.Back)
            {
                axisx = 0;
                axisy = 1;
            }
            else if(CurrentDirection == Directions.Left)
            {
                axisx = -1;
                axisy = 0;
            }
            else if(CurrentDirection == Directions.Right)
            {
                axisx = 1;
                axisy = 0;
            }


            if(floor.IsValid(currentx + axisx, currenty + axisy))
            {
                var result = floor.GetGrid(currentx + axisx,currenty + axisy);

                if(result == 1)
                {
                    currentx += axisx;
                    currenty += axisy;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;    
            }
        }
        return true;
    }
    /// <summary>
    /// Steps against the facing direction. Unlike Forward, only a value of 1 counts, and the new
    /// position is not persisted here.
    /// </summary>
    public bool Back()
    {
        var floor = MasterDatas.Floors[CurrentFloor];
        int axisx = 0;
        int axisy = 0;

        if(CurrentDirection == Directions.Forward)
        {
            axisx = 0;
            axisy = 1;
        }
        else if(CurrentDirection == Directions.Back)
        {
            axisx = 0;
            axisy = -1;
        }
        else if(CurrentDirection == Directions.Left)
        {
            axisx = 1;
            axisy = 0;
        }
        else if(CurrentDirection == Directions.Right)
        {
            axisx = -1;
            axisy = 0;
        }


        if(floor.IsValid(CurrentX + axisx,CurrentY + axisy))
        {
            var result = floor.GetGrid(CurrentX + axisx,CurrentY + axisy);

            if(result == 1)
            {
                CurrentX += axisx;
                CurrentY += axisy;
                return true;
            }
        }
        return false;
    }

    public void Rotate(Directions direction)
    {
        CurrentDirection = direction;
        Persistence.SetValue(SaveKeys.CurrentDirection, CurrentDirection);
        Persistence.Save();
    }

    /// <summary>
    /// Writes only X, Y and direction; Load also reads floor, scene and source, but this method
    /// does not store them.
    /// </summary>
    public void Save()
    {
        Persistence.SetValue(SaveKeys.CurrentX,CurrentX);
        Persistence.SetValue(SaveKeys.CurrentY,CurrentY);
        Persistence.SetValue(SaveKeys.CurrentDirection,CurrentDirection);
        Persistence.Save();
    }
    
}
