/*
 * A serializable holder of one GameEventType, so Unity can save it.
 */
using System;

[Serializable]
public class GameEvent
{
    public GameEventType Type;
}
