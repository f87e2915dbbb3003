/*
 * Fills one shared static dictionary with a pet's Energy and Level; every call overwrites and
 * returns that same instance.
 */
using System.Collections.Generic;

public static class PetConditionParameters
{
  private static Dictionary<string, object> petParameters = new Dictionary<string, object>();

  public static Dictionary<string, object> CreateParameters(Pet pet)
  {
    petParameters["Energy"] = pet.Energy;
    petParameters["Level"] = pet.Level;
    return petParameters;
  }
}
