using System.Collections.Generic;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console's navigator. Choosing a node calls the callback registered for its key: the
    /// Names of the node and its parents below the root, joined by "|" (e.g. "Column|Column QC");
    /// AfterSelect is raised once the callback has run.
    /// </summary>
    public class ConsoleTreeView : TreeView
    {
        /// <summary>
        /// Shows the page of a navigator node.
        /// </summary>
        public delegate void TreeViewDelegate();

        private Dictionary<string, TreeViewDelegate> callbacks = new Dictionary<string, TreeViewDelegate>();

        /// <summary>
        /// Registers the callback of a node key; a later one for the same key replaces it.
        /// </summary>
        public void SetCallback(string key, TreeViewDelegate callback)
        {
            callbacks[key] = callback;
        }

        /// <summary>
        /// The key of a node: its Name and its parents' below the root, joined by "|".
        /// </summary>
        public static string NodeKey(TreeNode node)
        {
            string key = node.Name;
            for (TreeNode parent = node.Parent; parent != null && parent.Parent != null; parent = parent.Parent)
                key = parent.Name + "|" + key;
            return key;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            TreeViewDelegate callback;
            if (e.Node != null && callbacks.TryGetValue(NodeKey(e.Node), out callback))
                callback();
            base.OnAfterSelect(e);
        }
    }
}
