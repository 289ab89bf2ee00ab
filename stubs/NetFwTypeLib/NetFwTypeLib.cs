/*
 * Stand-in for the Windows Firewall COM library (NetFwTypeLib), a part of the host system that
 * can't be had here. It holds the interfaces and enums that 002 calls, and one plain in-memory
 * list of rules shared by every policy object, as the system's firewall is one for the machine.
 */
using System.Collections;
using System.Collections.Generic;

namespace NetFwTypeLib
{
    public enum NET_FW_RULE_DIRECTION_
    {
        NET_FW_RULE_DIR_IN = 1,
        NET_FW_RULE_DIR_OUT = 2
    }

    public enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK = 0,
        NET_FW_ACTION_ALLOW = 1
    }

    public interface INetFwRule
    {
        string Name { get; set; }
        string ApplicationName { get; set; }
        NET_FW_ACTION_ Action { get; set; }
        NET_FW_RULE_DIRECTION_ Direction { get; set; }
        bool Enabled { get; set; }
        string InterfaceTypes { get; set; }
    }

    public interface INetFwRules : IEnumerable
    {
        void Add(INetFwRule rule);
        void Remove(string name);
    }

    public interface INetFwPolicy2
    {
        INetFwRules Rules { get; }
    }

    public class NetFwRule : INetFwRule
    {
        public string Name { get; set; }
        public string ApplicationName { get; set; }
        public NET_FW_ACTION_ Action { get; set; }
        public NET_FW_RULE_DIRECTION_ Direction { get; set; } = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
        public bool Enabled { get; set; }
        public string InterfaceTypes { get; set; } = "All";
    }

    public class NetFwPolicy2 : INetFwPolicy2
    {
        private static readonly RuleList rules = new RuleList();

        public INetFwRules Rules => rules;

        private class RuleList : INetFwRules
        {
            private readonly List<INetFwRule> list = new List<INetFwRule>();

            public void Add(INetFwRule rule) { lock (list) list.Add(rule); }

            /// <summary>Removes every rule of that name.</summary>
            public void Remove(string name) { lock (list) list.RemoveAll(r => r.Name == name); }

            public IEnumerator GetEnumerator() { lock (list) return list.ToArray().GetEnumerator(); }
        }
    }
}
