/*
 * Holds a mutable integer id and a name; the parameterless constructor gives id 0 and a null name,
 * and the setters accept any value.
 */
namespace NordaRia.Publishing
{
	public sealed class DwfNode
	{
		int m_nodeId;
		string m_nodeName;

		public DwfNode()
		{
			m_nodeId = 0;
			m_nodeName = null;
		}

		public DwfNode(int nodeId, string nodeName)
		{
			m_nodeId = nodeId;
			m_nodeName = nodeName;
		}

		public string NodeName
		{
			get
			{
				return m_nodeName;
			}
			set
			{
				m_nodeName = value;
			}
		}

		public int NodeId
		{
			set
			{
				m_nodeId = value;
			}
			get
			{
				return m_nodeId;
			}
		}
	}
}
