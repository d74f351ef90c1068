/*
 * Wraps a native navigation-tree node as a runtime object, and adds a read-only indexed collection
 * of such nodes backed by an ArrayList. The node constructor passes its pointer to the base with
 * no check of its own.
 */
using System;
using System.Collections;
using NordaRia.Runtime;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace NordaRia.Publishing
{
	[Wrapper("Gc3dDwfNavTreeNode")]
	public sealed class Dwf3dNavigationTreeNode : RXObject
	{
		unsafe internal Gc3dDwfNavTreeNode* GetImpObj()
		{
			return (Gc3dDwfNavTreeNode*)UnmanagedObject.ToPointer();
		}
		internal Dwf3dNavigationTreeNode(IntPtr unmanagedPointer,
									  [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}

		public int GetKeys()
		{
			return 0;
		}
		public void SetKeys(int keys)
		{

		}

		public Dwf3dNavigationTreeNodeCollection Children
		{
			get
			{
				return null;
			}
		}
	}

	public sealed class Dwf3dNavigationTreeNodeCollection
	{
		private ArrayList m_TreeNodes = new ArrayList();
		public Dwf3dNavigationTreeNode this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1; with Count 2, index 2 or -1 throws
				// ArgumentOutOfRangeException.
				if (index >= 0 && index < m_TreeNodes.Count)
				{
					return (Dwf3dNavigationTreeNode)m_TreeNodes[index];
				}
				else
				{
					throw new ArgumentOutOfRangeException();
				}
			}
		}

		public int Count
		{
			get
			{
				return m_TreeNodes.Count;
			}
		}
	}
}
