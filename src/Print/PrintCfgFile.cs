/*
 * Adds named page sections to the settings document of CfgRead. GetPage finds or creates an
 * element by name, and AddSubItem and GetSubItem write and read a value attribute on that page's
 * child elements. It uses the inherited m_doc, so Open or LoadDefault must have run first.
 */
using System;

using System.Windows.Forms;
using System.Xml;


namespace DSK_CON.Print
{
    /// <summary>
    /// 读取预览、打印格式配置文件
    /// </summary>
    public class PrintCfgFile : CfgRead
    {
        public XmlNode GetPage(string strName)
        {
            // "//" searches the whole document and takes the first match at any depth, so a page
            // name such as "Value" would return the Value section of CfgRead.
            String strPath = String.Format("//{0}", strName);
            XmlNodeList nodelist = m_doc.SelectNodes(strPath);
            if (nodelist != null && nodelist.Count != 0)
            {
                return nodelist.Item(0);
            }
            else
            {
                XmlNode root = m_doc.CreateElement(strName);
                // A missing page is created at the top level, under the document element.
                m_doc.DocumentElement.AppendChild(root);

                return root;
            }
        }

        public void  AddSubItem(XmlNode pPage,string strName, string strValue)
        {
           // A new child is always appended, even when one with this name already exists.
           // GetSubItem reads only the first, so a second AddSubItem for the same name does not
           // change what it returns.
           XmlNode node = m_doc.CreateElement(strName);
           pPage.AppendChild(node);

            XmlNode attr = m_doc.CreateAttribute("value");
            attr.Value = strValue;
            node.Attributes.SetNamedItem(attr);
        }
        public string GetSubItem(XmlNode pPage, String strName )
        {
            // strName is evaluated as an XPath relative to the page, so a plain name matches only
            // direct children.
            XmlNode pNode = pPage.SelectSingleNode(strName);
            if (pNode != null)
            {

                return pNode.Attributes.GetNamedItem("value").Value;
            }
            else
            {
                // A missing item gives "", the same as a stored empty value.
                return "";
            }
        }
    }
}
