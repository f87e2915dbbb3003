/*
 * In Awake, creates a copy of each listed singleton prefab whose IsUnique returns true. A null
 * entry fails AssertUtils.NotNull.
 */
using UnityEngine;

public class SingletonManager : MonoBehaviour { 
 public BaseSingleton[] singletons;

 public void Awake()
 {
 	foreach (var singleton in singletons)
  {
 		InitialiseSingleton(singleton);
 	}
 }
 
 private static void InitialiseSingleton(BaseSingleton singleton)
 {
   AssertUtils.NotNull(singleton, "Singleton prefab");
   if (singleton.IsUnique()) {
     Instantiate(singleton.gameObject);
   }
 }
}
