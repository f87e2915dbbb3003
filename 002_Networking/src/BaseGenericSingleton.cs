/// <summary>
/// Each subclass T gets its own static Instance, which BaseSingleton.Awake stores through
/// StoreInstance.
/// </summary>
public class BaseGenericSingleton<T> : BaseSingleton where T : BaseGenericSingleton<T> {
 public static T Instance { get; private set; }

 protected override void StoreInstance() {
   Instance = (T) this;
 }

 protected override BaseSingleton GetInstance() {
   return Instance;
 }
}
