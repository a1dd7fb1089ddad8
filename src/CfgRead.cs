/*
 * Keeps application settings in one XmlDocument (m_doc) under a root element named cfgroot, with
 * simple key/value entries under a Value element and per-control column layouts under a control
 * element. Open or LoadDefault must run first, because every other method uses m_doc directly.
 * Setters create any missing Value, control or per-control element on demand by appending it to
 * the document element, and SaveTo writes the whole document back to disk. Column layouts are
 * child elements carrying name, index and width attributes, which the Get/SetListViewInfo
 * overloads copy to and from ListView and DataGridView columns by position. Load and save errors
 * are logged through Error.DoError_Log and reported as false instead of being thrown.
 */
using System;

using System.Windows.Forms;
using System.Xml;

using Dsk_Error;
namespace DSK_CON
{
    public class CfgRead
    {
       /// <summary>
        /// 配置文件顶级节点名称
        /// </summary>
        protected static readonly string g_defaultroot = "cfgroot";
        /// <summary>
        /// 配置文件数据操作类
        /// </summary>
        protected XmlDocument   m_doc;
 
                /// <summary>
        /// 构造函数
        /// </summary>
        public CfgRead()
        {
        }

        #region 配置文件操作接口函数
        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <param name="strFullPath">配置文件全路径</param>
        /// <returns>是否加载成功</returns>
        public bool Open(string strFullPath)
        {
            // m_doc is replaced before loading, so after a failed load it holds a new empty
            // document, not the one loaded earlier.
            m_doc = new XmlDocument();
            try
            {
                m_doc.Load(strFullPath);
            }
            catch (System.Exception e)
            {
                // The exception is logged and not rethrown, so callers learn of a failure only
                // from the false result.
                Error.DoError_Log(e);

                return false;
            }

            return true;
        }
        /// <summary>
        /// 初始化配置文件
        /// </summary>

        public void LoadDefault()
        {
            // LoadDefault makes its own document, so it needs no Open first. The root name here has
            // to match g_defaultroot, because GetValueRoot and GetControlRoot search from /cfgroot.
            m_doc = new XmlDocument();
            m_doc.LoadXml("<?xml version='1.0' ?><cfgroot/>");
        }
        /// <summary>
        /// 另存配置文件
        /// </summary>
        /// <param name="strFullPath">文件路径</param>
        /// <returns>保存成功与否</returns>
        public bool SaveTo(string strFullPath)
        {
            try
            {
                // Any exception from Save, such as an invalid path or denied access, is logged and
                // turned into false; the in-memory document stays as it is.
                m_doc.Save(strFullPath);
            }catch(System.Exception e)
            {
                Error.DoError_Log(e);
                return false;
            }
            return true;
        }
        #endregion
        #region 惯用值操作代码
        /// <summary>
        /// 读字符串值
        /// </summary>
        /// <param name="strKey">键值</param>
        /// <returns>字符串值</returns>
        public string GetString(string strKey)
        {
            // The key is inserted into the XPath as it stands, so it must be a valid element name.
            // "//Value/" matches a Value element at any depth, not only under /cfgroot. For
            // example, key "LastDir" gives "//Value/LastDir", and the first match wins.
            String strPath = String.Format("//Value/{0}",strKey);

            XmlNode pNode =m_doc.SelectSingleNode(strPath);
            if (pNode != null)
            {

                // The found element is expected to carry a value attribute; GetNamedItem returns
                // null when it has none.
                return pNode.Attributes.GetNamedItem("value").Value;
            }
            else
            {
                // A missing key and a stored empty string both come back as "", so callers cannot
                // tell them apart.
                return "";
            }
           
        }
        /// <summary>
        /// 设置字符串值
        /// </summary>
        /// <param name="strKey">键值</param>
        /// <param name="strValue">字符串值</param>
        public void SetString(string strKey, string strValue)
        {
            String strPath = String.Format("//Value/{0}",strKey);
            XmlNode pNode = m_doc.SelectSingleNode(strPath);

            // One attribute object serves both branches. SetNamedItem replaces an existing
            // attribute of the same name, so setting a key twice overwrites the value and does not
            // add a second attribute.
            XmlAttribute pAttr = m_doc.CreateAttribute("value");
            pAttr.Value = strValue;
            if (pNode != null)
            {
                pNode.Attributes.SetNamedItem(pAttr);
            }
            else
            {
                // New keys always go under /cfgroot/Value, which is created if absent. The key
                // becomes the element name, so CreateElement rejects a key that is not a valid XML
                // name.
                XmlNode valueroot = GetValueRoot();
                pNode = m_doc.CreateElement(strKey);
                pNode.Attributes.SetNamedItem(pAttr);

                valueroot.AppendChild(pNode);
            }
        }

        /// <summary>
        /// 得到Value项根节点
        /// </summary>
        /// <returns>Value项根节点</returns>
        public XmlNode GetValueRoot()
        {
            String strPath = String.Format("/{0}/Value",g_defaultroot);
            // Only the first Value element directly under the root is used; further ones are
            // ignored.
            XmlNodeList nodelist = m_doc.SelectNodes(strPath);
            if (nodelist != null && nodelist.Count != 0)
            {
                return nodelist.Item(0);
            }
            else
            {
                XmlNode valueroot = m_doc.CreateElement("Value");
                // The new element is appended to whatever the document element is, so the lookup
                // above finds it again only when that element is named cfgroot.
                m_doc.DocumentElement.AppendChild(valueroot);

                return valueroot;
            }
        }
        #endregion
        #region 对控件的解析操作
        /// <summary>
        /// 对控件名称，得到其数据读取根节点
        /// </summary>
        /// <param name="strConName">控件名称，比如listview</param>
        /// <returns>根节点</returns>
        public XmlNode GetControlNode(string strConName)
        {
            // Unlike GetControlRoot, this never creates anything: it returns the first element
            // with this name under any control element, or null.
            String strPath = String.Format("//control/{0}", strConName);
            XmlNodeList pNodeList = m_doc.SelectNodes(strPath);
            if (pNodeList != null && pNodeList.Count != 0)
            {
                return pNodeList.Item(0);
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// 取得Control控件根节点，用于控件位置保存操作
        /// </summary>
        /// <returns>根节点</returns>
        public XmlNode GetControlRoot()
        {
            // This is the single container that every saved control layout is appended to.
            String strPath = String.Format("/{0}/control", g_defaultroot);
            XmlNodeList pNodeList = m_doc.SelectNodes(strPath);
            if (pNodeList != null && pNodeList.Count != 0)
            {
                return pNodeList.Item(0);
            }
            else
            {
                 XmlNode controlroot = m_doc.CreateElement("control");
                 m_doc.DocumentElement.AppendChild(controlroot);
                 return controlroot; 
            }
        }
        #endregion

        #region 对各种控件的解析
        #region 获取ListView控件中每个项的信息
        /// <summary>
        /// 得到 ListView控件中每个项的信息
        /// </summary>
        /// <param name="node">对应每个项的节点</param>
        /// <param name="strName">项名称</param>
        /// <param name="nIndex">项位置</param>
        /// <param name="nWidth">项宽度</param>
        /// <returns>是否成功</returns>
        public bool GetListItemInfo(XmlNode node, out string strName, out int nIndex, out int nWidth)
        {
            // All three attributes must exist, and index and width must parse as Int32; otherwise
            // an exception propagates out of this method. On a normal return the result is always
            // true.
            strName = node.Attributes.GetNamedItem("name").Value;
            String strValue = node.Attributes.GetNamedItem("index").Value;
            nIndex = Convert.ToInt32(strValue);
            strValue = node.Attributes.GetNamedItem("width").Value;
            nWidth = Convert.ToInt32(strValue);
            return true;
        
        }
        /// <summary>
        /// 设置ListView控件中每个项的信息
        /// </summary>
        /// <param name="node">对应每个项的节点</param>
        /// <param name="strName">项名称</param>
        /// <param name="nIndex">项位置</param>
        /// <param name="nWidth">项宽度</param>
        /// <returns>是否成功</returns>
        public bool SetListItemInfo(XmlNode node, string strName, int nIndex, int nWidth)
        {
            // SetNamedItem replaces attributes of the same name, so calling this again on the same
            // node updates name, index and width in place rather than duplicating them.
            XmlAttribute attr = m_doc.CreateAttribute("name");
            attr.Value = strName;
            node.Attributes.SetNamedItem(attr);

            attr = m_doc.CreateAttribute("index");
            attr.Value = nIndex.ToString();
            node.Attributes.SetNamedItem(attr);

            attr = m_doc.CreateAttribute("width");
            attr.Value = nWidth.ToString();
            node.Attributes.SetNamedItem(attr);
            return true;
        }
        #endregion
        #region 对DataGridView列表控件的操作

        /// <summary>
        /// 解析DataGridView列表控件的列表头，以使得具有可以保存列表头尺寸的功能
        /// </summary>
        /// <param name="gv">GridView列表控件</param>
        public void GetListViewInfo(DataGridView gv)
        {
            // The grid's Name property is the key, so two grids with the same Name share one
            // stored layout.
            GetListViewInfo(gv,gv.Name);
        }
        /// <summary>
        /// 解析DataGridView列表控件的列表头，以使得具有可以保存列表头尺寸的功能
        /// </summary>
        /// <param name="gv">gridview列表控件</param>
        /// <param name="strName">列表名称</param>
        public void GetListViewInfo(DataGridView gv, string strName)
        {
            // With no stored layout the grid is left exactly as it is.
            XmlNode pNode = GetControlNode(strName);
            if (pNode == null)
            {
                return;
            }
            XmlNodeList pNodeList = pNode.ChildNodes;
            int nCount = pNodeList.Count;
            // A stored layout is applied only when its child count equals the column count
            // exactly. For example, 4 saved headers against a 5-column grid leave every column
            // untouched.
            if (nCount == 0 || nCount != gv.Columns.Count)
            {
                return;
            }

            XmlNode pItemNode;
            string strItemName;
            int nWidth, nIndex;
            // Columns are matched by position i. The stored index attribute is read but not used
            // to choose the column.
            for (int i = 0; i < nCount; i++)
            {
                pItemNode = pNodeList.Item(i);
                GetListItemInfo(pItemNode, out strItemName, out nIndex, out nWidth);
                gv.Columns[i].HeaderText = strItemName;
                gv.Columns[i].Width = nWidth;
            }
        }
        #endregion

        #region 对ListView列表控件的操作
        /// <summary>
        /// Same rules as the DataGridView overload: nothing happens unless a stored layout exists
        /// and its child count equals lv.Columns.Count.
        /// </summary>
        public void GetListViewInfo(ListView lv, string strName)
        {
            XmlNode pNode = GetControlNode(strName);
            if (pNode == null)
            {
                return;
            }
            XmlNodeList pNodeList = pNode.ChildNodes;
            int nCount = pNodeList.Count;
            if (nCount == 0 || nCount != lv.Columns.Count)
            {
                return;
            }

            XmlNode pItemNode;
            string strItemName;
            int  nWidth,nIndex;
            for (int i = 0; i < nCount; i++)
            {
                pItemNode = pNodeList.Item(i);
                GetListItemInfo(pItemNode, out strItemName, out nIndex,out nWidth);
                lv.Columns[i].Text = strItemName;
                lv.Columns[i].Width = nWidth;
            }
        }
        /// <summary>
        /// Builds new headers from the stored layout without checking any existing control. It
        /// returns null, not an empty array, when the control has no node or no children, so
        /// callers must handle null.
        /// </summary>
        public ColumnHeader[] GetListViewInfo(string strName)
        {
            ColumnHeader[] headerArray = null;
            XmlNode pNode = GetControlNode(strName);
            if (pNode == null)
            {
                return headerArray ;
            }
            XmlNodeList pNodeList = pNode.ChildNodes;
            int nCount = pNodeList.Count; 
            if (nCount == 0 )
            {
                return headerArray;
            }

            // The array length equals the number of stored children, one header per child in
            // document order.
            headerArray = new ColumnHeader[nCount];

            ColumnHeader header;
            XmlNode pItemNode;
            string strItemName;
            int nWidth, nIndex;
            for (int i = 0; i < nCount; i++)
            {
                pItemNode = pNodeList.Item(i);
                GetListItemInfo(pItemNode, out strItemName, out nIndex, out nWidth);
                header = new ColumnHeader();
                header.Text = strItemName;
                header.Width = nWidth;
                headerArray[i] = header;
            }
            return headerArray;

        }
        /// <summary>
        /// 支持DataGridView控件
        /// </summary>
        /// <param name="gv"></param>
        /// <returns></returns>
        public bool SetListViewInfo(DataGridView gv)
        {
            return SetListViewInfo(gv, gv.Name);
        }
        /// <summary>
        /// 支持DataGridView控件，使得列表大小变化有记忆功能
        /// </summary>
        /// <param name="gv">GridView控件</param>
        /// <param name="strName">控件名称</param>
        /// <returns>是否成功</returns>
        public bool SetListViewInfo(DataGridView gv, string strName)
        {
            // Saving replaces the whole stored layout for this name: an existing node is cleared,
            // then gets one columnheader child per column in collection order. The result is
            // always true.
            XmlNode pNode = GetControlNode(strName);
            if (pNode == null)
            {
                // strName becomes an element name, so it must be a valid XML name for
                // CreateElement to accept it.
                pNode = m_doc.CreateElement(strName);
                XmlNode root = GetControlRoot();
                root.AppendChild(pNode);
            }
            else
            {
                // RemoveAll drops the node's attributes as well as its children.
                pNode.RemoveAll();
            }
            int index = 0;
            XmlNode pItemNode;
            foreach (DataGridViewColumn head in gv.Columns)
            {
                // For example, a grid with 3 columns produces three columnheader children with
                // index 0, 1 and 2 and each column's current header text and width.
                pItemNode = m_doc.CreateElement("columnheader");
                SetListItemInfo(pItemNode, head.HeaderText, index, head.Width);
                pNode.AppendChild(pItemNode);
                index++;
            }
            return true;
        }
        /// <summary>
        /// ListView counterpart of the DataGridView overload: it clears or creates the node and
        /// writes one columnheader child per column.
        /// </summary>
        public bool SetListViewInfo(ListView lv, string strName)
        {
            XmlNode pNode = GetControlNode(strName);
            if (pNode == null)
            {
                pNode = m_doc.CreateElement(strName);
                XmlNode root = GetControlRoot();
                root.AppendChild(pNode);
            }
            else
            {
                pNode.RemoveAll();
            }
            int index = 0;
            XmlNode pItemNode;
            foreach (ColumnHeader head in lv.Columns)
            {
                pItemNode = m_doc.CreateElement("columnheader");
                SetListItemInfo(pItemNode, head.Text, index, head.Width);
                pNode.AppendChild(pItemNode);
                index++;
            }
            return true;
        }
        #endregion
        #region 保存其他控件位置宽度信息的操作
        /// <summary>
        /// 添加控件位置宽度信息，这些信息可一并保存到xml文件中，方便解析
        /// </summary>
        /// <param name="strConName">控件名称</param>
        /// <param name="strName">子项名称</param>
        /// <param name="nIndex">  子项位置</param>
        /// <param name="nWidth">  子项宽度</param>
        /// <returns>  添加操作是否成功</returns>
        public bool SetListItemInfo(string strConName, string strName, int nIndex, int nWidth)
        {
            // The attributes are written onto the control element itself, not onto a child. A
            // second call with the same strConName therefore overwrites the first, and
            // GetListViewInfo, which reads children, does not see these values.
            XmlNode pNode = GetControlNode(strConName);
            if (pNode != null)
            {
                return SetListItemInfo(pNode, strName, nIndex, nWidth);
            }
            else//create a node for them
            {

                XmlNode root = GetControlRoot();
                pNode = m_doc.CreateElement(strConName);
                root.AppendChild(pNode);
                return SetListItemInfo(pNode, strName, nIndex, nWidth);
            }
        }
        #endregion
        #region 支持对DataGridView的接口
        /// <summary>
        /// 得到 DataGridView控件中每个子项的信息
        /// </summary>
        /// <param name="node">对应每个项的节点</param>
        /// <param name="strName">项名称</param>
        /// <param name="nIndex">项位置</param>
        /// <param name="nWidth">项宽度</param>
        /// <returns>是否成功</returns>
        public bool GetGridColumnInfo(XmlNode node, out string strName, out int nIndex, out int nWidth,out string strDbName)
        {
            // Same as GetListItemInfo plus a required dbname attribute; all four attributes must
            // exist.
            strName = node.Attributes.GetNamedItem("name").Value;
            String strValue = node.Attributes.GetNamedItem("index").Value;
            nIndex = Convert.ToInt32(strValue);
            strValue = node.Attributes.GetNamedItem("width").Value;
            nWidth = Convert.ToInt32(strValue);
            strDbName = node.Attributes.GetNamedItem("dbname").Value;
            return true;

        }

        /// <summary>
        /// Reads children named Column under the given node and applies them by position. The grid
        /// must already have at least as many columns as there are Column children, or the indexer
        /// throws. The return value is the number of Column children found.
        /// </summary>
        public int InitListColumn(DataGridView gv, XmlNode node)
        {
            XmlNodeList listnodes = node.SelectNodes("Column");
            string strItemName;
            int nWidth, nIndex;
            for (int i = 0; i < listnodes.Count; i++)
            {
                GetListItemInfo(listnodes[i], out strItemName, out nIndex, out nWidth);
                gv.Columns[i].HeaderText = strItemName;
                gv.Columns[i].Width = nWidth;
            }
            return listnodes.Count;
        }
        /// <summary>
        /// Unlike the DataGridView overload, this appends new columns, so existing columns stay and
        /// a second call adds the set again.
        /// </summary>
        public int InitListColumn(ListView lv, XmlNode node)
        {
            XmlNodeList listnodes = node.SelectNodes("Column");
            string strItemName;
            int nWidth, nIndex;
            for (int i = 0; i < listnodes.Count; i++)
            {
                GetListItemInfo(listnodes[i], out strItemName, out nIndex, out nWidth); 
                lv.Columns.Add(strItemName, nWidth);               
            }
            return listnodes.Count;
        }
        /// <summary>
        /// Each Column child becomes a new text-box column. DataPropertyName is taken from dbname,
        /// so the column binds to the data-source member of that name. Existing columns are kept.
        /// </summary>
        public int InitGridViewColumn(DataGridView dv, XmlNode node)
        {
            XmlNodeList listnodes = node.SelectNodes("Column");
            int nCount;
            string strItemName, strDbName;
            int nWidth, nIndex;
            nCount = listnodes.Count;
            for (int i = 0; i < nCount; i++)
            {
                DataGridViewColumn col = new DataGridViewTextBoxColumn();
                GetGridColumnInfo(listnodes[i], out strItemName, out nIndex, out nWidth, out strDbName);
                col.HeaderText = strItemName;
                col.Width = nWidth;
                col.DataPropertyName = strDbName;
                dv.Columns.Add(col);
            }
            return listnodes.Count;
        }
        #endregion

        #endregion

    }

}
