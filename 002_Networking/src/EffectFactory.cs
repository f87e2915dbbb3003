/// <summary>
/// Maps an EffectConfig's EffectType to a new IEffect on every call. None gives a PassiveEffect and
/// Empty gives an EmptyEffect; the clean, cross, square and swap effects take no parameters. The
/// parameterised types each read one entry from Parameters: ChangeConfig as an int array for both
/// stat-change effects, time as an int for AddTime, and itemType as an int converted to
/// Match3ItemType for DeleteByType. A missing key throws InvalidOperationException, a value stored
/// as another type fails its cast, and any type not listed throws NotImplementedException.
/// </summary>
public static class EffectFactory
{
    public static IEffect CreateEffect(EffectConfig effectConfig)
    {
        IEffect result = null;


        switch (effectConfig.EffectType)
        {
            case EffectType.None:
                result = new PassiveEffect();
                break;
            // Пустой эффект
            case EffectType.Empty:
                result = new EmptyEffect();
                break;
            // Эффект увеличения здоровья
            case EffectType.ChangeHitPointsEffect:
                {
                    object parameter;
                    if (effectConfig.Parameters.TryGetValue("ChangeConfig", out parameter))
                    {
                        result = new ChangeHitPointsEffect((int[])parameter);
                    }
                    else
                    {
                        throw new System.InvalidOperationException("EffectType.ChangeHitPointsEffect: ChangeConfig key does not exist");
                    }
                    break;
                }
            // Эффект увеличения атаки
            case EffectType.ChangeAttackEffect:
                {
                    object parameter;
                    if (effectConfig.Parameters.TryGetValue("ChangeConfig", out parameter))
                    {
                        result = new ChangeAttackEffect((int[])parameter);
                    }
                    else
                    {
                        throw new System.InvalidOperationException("EffectType.ChangeAttackEffect: ChangeConfig key does not exist");
                    }
                    break;
                }
            // Добавление времени на таймер
            case EffectType.AddTime:
                {
                    object parameter;
                    if (effectConfig.Parameters.TryGetValue("time", out parameter))
                    {
                        result = new AddTimeEffect((int)parameter);
                    }
                    else
                    {
                        throw new System.InvalidOperationException("EffectType.AddTime: time key does not exist");
                    }
                    break;
                }
            // Это очистка поля
            case EffectType.CleanField:
                result = new CleanFieldEffect();
                break;
            // Это эффект на уничтожение камней крестом
            case EffectType.DeleteCross:
                result = new DeleteCrossStonesEffect();
                break;
            // Это эффект на уничтожение камней квадратом
            case EffectType.DeleteSquare:
                result = new DeleteSquareStonesEffect();
                break;
            case EffectType.DeleteByType:
                {
                    object parameter;
                    if (effectConfig.Parameters.TryGetValue("itemType", out parameter))
                    {
                        result = new DeleteByTypeEffect((Match3ItemType)(int)parameter);
                    }
                    else
                    {
                        throw new System.InvalidOperationException("EffectType.DeleteByType: itemType key does not exist");
                    }
                    break;
                }
            case EffectType.SwapGreenToRed:
                result = new SwapGreenToRedEffect();
                break;
            default:
                throw new System.NotImplementedException(effectConfig.EffectType + " not implemented yet");
        }
        return result;
    }

}
