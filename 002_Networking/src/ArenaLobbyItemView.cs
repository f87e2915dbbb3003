/*
 * List item view that holds a name label, an avatar sprite and user info.
 */
using UnityEngine;

public class ArenaLobbyItemView : UIListItemContainer
{
    public SpriteText friendName;
    public SimpleSprite avatarSprite;

    public ArenaLobbyUserInfo userInfo;
}
