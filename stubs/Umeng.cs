// Stand-in for the Umeng analytics SDK: Event records and prints the event.
using System;
using System.Collections.Generic;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void Event(string eventId)
        {
            Events.Add(eventId);
            Console.WriteLine("[umeng] event " + eventId);
        }
    }
}
