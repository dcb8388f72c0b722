/*
 * Holds two static Action slots that any code can subscribe to or invoke.
 */
using System;

public static class EventManager
{
    public static Action PlayerDeath;
    public static Action PlayerStopped;
}
