/*
 * Builds a random match-three board as a jagged array indexed [i][j], with i running to gridWidth
 * and j to gridHeight. Each cell first gets an item of type None. A second pass then picks a type
 * from Red through Yellow so that the new cell never matches both of the two cells just before it
 * along either index. This keeps the fresh board free of straight runs of three.
 */
using System;
using UnityEngine;

public class LabMatch3GridGenerator
{
    public Match3Item[][] GenerateGrid(int gridWidth, int gridHeight)
    {
        var items = new Match3Item[gridWidth][];

        for (int i = 0; i < gridWidth; i++)
        {
            items[i] = new Match3Item[gridHeight];
            for (int j = 0; j < gridHeight; j++)
            {
                items[i][j] = new Match3Item(i, j, Match3ItemType.None);
            }
        }

        Match3ItemType typeur1 = Match3ItemType.None;
        Match3ItemType typeur2 = Match3ItemType.None;
        Match3ItemType typedl1 = Match3ItemType.None;
        Match3ItemType typedl2 = Match3ItemType.None;
        for (int i = 0; i < gridWidth; i++)
        {
            for (int j = 0; j < gridHeight; j++)
            {
                if (i > 1)
                {
                    typedl1 = items[i - 2][j].Type;
                    typedl2 = items[i - 1][j].Type;
                }
                if (j > 1)
                {
                    typeur1 = items[i][j - 2].Type;
                    typeur2 = items[i][j - 1].Type;
                }

                // Example: if items[i-2][j] and items[i-1][j] are both Blue, Blue is excluded; if
                // both pairs match, the types of both pairs are excluded.
                if ((typedl1 == typedl2) && (typeur1 == typeur2))
                    items[i][j].Type = GetUniqueObjectType(typedl1, typeur1);
                else if (typedl1 == typedl2)
                    items[i][j].Type = GetUniqueObjectType(typedl1, typedl1);
                else if (typeur1 == typeur2)
                    items[i][j].Type = GetUniqueObjectType(typeur1, typeur1);
                else
                    items[i][j].Type = (Match3ItemType)UnityEngine.Random.Range((int)Match3ItemType.Red, (int)Match3ItemType.Yellow + 1);
            }
        }

        return items;
    }

    /// <summary>
    /// Keeps drawing until the result differs from both arguments; passing one type twice excludes
    /// just that type.
    /// </summary>
    private Match3ItemType GetUniqueObjectType(Match3ItemType type1, Match3ItemType type2)
    {
        Match3ItemType returnedValue;
        do
        {
            returnedValue = (Match3ItemType)UnityEngine.Random.Range((int)Match3ItemType.Red, (int)Match3ItemType.Yellow + 1);
        } while (returnedValue == type1 || returnedValue == type2);
        return returnedValue;
    }
}
