/// <summary>
/// An effect that asks the "Location" battle location's Match3Controller to destroy items of the
/// type given at construction; CanApply only checks that key exists.
/// </summary>
public class DeleteByTypeEffect : IEffect {

	private Match3ItemType type;

	public DeleteByTypeEffect(Match3ItemType type) {
		this.type = type;
	}

	public void Apply(ContextData context) { 
		AssertUtils.NotNull(context, "context");
		BattleLocation battleLocation = context.Get<BattleLocation>("Location");
		battleLocation.Match3Controller.DestroyByType(type, true); 
	}

	public bool CanApply(ContextData context) {
		AssertUtils.NotNull(context, "context");
		return context.HasKey("Location");
	}
}
