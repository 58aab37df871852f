/*
 * Saves lists of coin, monster, suit and gem records as small XML documents and reads them back,
 * encrypting each file before it is written. Every save method builds a root element with one
 * child per record and stores the record's fields as attributes. It then passes the markup to
 * CreateXML, which encrypts it with the shared key and writes Base64 text. Each get method builds
 * the same path and, only if the file exists, decrypts it through DecryptLoadXML and turns the
 * attributes back into records, so a missing file yields an empty list. A file can only be read
 * back with the same key that wrote it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Text;
using System.Globalization;


public class XML : MonoBehaviour {

    /// <summary>
    /// Encrypt and Decrypt both turn this string into the cipher key through its UTF-8 bytes.
    /// Changing it makes every file saved earlier unreadable, and setting Key throws if the byte
    /// length is not one the Rijndael cipher accepts.
    /// </summary>
    private static string key = "YOUR_32_CHARACTER_ENCRYPTION_KEY";
    // Save
    public static void saveCoinData(string fileName, List<SaveManager.ItemSaveInfo> coinData)
    {
        XmlDocument xml;
        // The path is the root from CommonMethods, then the name, then an .xml extension;
        // getCoinData must build the identical path to find the file.
        string filePath = CommonMethods.GetRootPath() + "/" + fileName + ".xml";
        xml = new XmlDocument();
        XmlElement xmlNode = xml.CreateElement("coins");
        for (int i = 0; i < coinData.Count; i++)
        {
            // The index only makes the child names distinct. getCoinData reads children in
            // document order and ignores their names, so the order of appending decides the order
            // of the list.
            XmlElement xmlNode1 = xml.CreateElement("coin" + i);
            // The enum is written by name and turned back with Enum.Parse, so renaming an enum
            // member makes older saves fail to load.
            xmlNode1.SetAttribute("type", coinData[i]._type.ToString());
            // Text like "(1.25, 2, 3)", which stringToVector3 parses back: every digit a float
            // needs, with '.' decimals on any locale.
            Vector3 p = coinData[i]._position, s = coinData[i]._scale;
            Quaternion r = coinData[i]._rotation;
            xmlNode1.SetAttribute("position", string.Format(CultureInfo.InvariantCulture, "({0:G9}, {1:G9}, {2:G9})", p.x, p.y, p.z));
            xmlNode1.SetAttribute("rotation", string.Format(CultureInfo.InvariantCulture, "({0:G9}, {1:G9}, {2:G9}, {3:G9})", r.x, r.y, r.z, r.w));
            xmlNode1.SetAttribute("scale", string.Format(CultureInfo.InvariantCulture, "({0:G9}, {1:G9}, {2:G9})", s.x, s.y, s.z));
            xmlNode.AppendChild(xmlNode1);
        }
        xml.AppendChild(xmlNode);
        // InnerXml holds only the markup, with no XML declaration, and CreateXML replaces whatever
        // the file held before.
        CreateXML(filePath, xml.InnerXml);
    }
    public static List<SaveManager.ItemSaveInfo> getCoinData(string fileName)
    {
        string filePath = CommonMethods.GetRootPath() + "/" + fileName + ".xml";
        List<SaveManager.ItemSaveInfo> coinData = new List<SaveManager.ItemSaveInfo>();
        // A file that exists but does not decrypt, or has no coins root, throws instead of
        // returning an empty list.
        if (File.Exists(filePath))
        {
            XmlDocument xml = DecryptLoadXML(filePath);
            XmlNodeList nodeList = xml.SelectSingleNode("coins").ChildNodes;
            foreach (XmlElement xe in nodeList)
            {
                coinData.Add(new SaveManager.ItemSaveInfo((EItemSpVaule)System.Enum.Parse(typeof(EItemSpVaule), xe.GetAttribute("type").ToString()),
                stringToVector3(xe.GetAttribute("position")),
                stringToQuaternion(xe.GetAttribute("rotation")),
                stringToVector3(xe.GetAttribute("scale"))));
            }
        }
        return coinData;
    }
    public static void saveMonsterData(string fileName, List<SaveManager.MonsterSaveInfo> monsterData)
    {
        XmlDocument xml;
        string filePath = CommonMethods.GetRootPath() + "/" + fileName + ".xml";
        xml = new XmlDocument();
        XmlElement xmlNode = xml.CreateElement("monsters");
        for (int i = 0; i < monsterData.Count; i++)
        {
            XmlElement xmlNode1 = xml.CreateElement("monster" + i);
            // The reader passes this name through convertMonsterType_name before Enum.Parse, which
            // keeps only the text before the first double quote.
            xmlNode1.SetAttribute("type", monsterData[i]._type.ToString());
            xmlNode1.SetAttribute("parentName", monsterData[i]._parentName);
            xmlNode.AppendChild(xmlNode1);
        }
        xml.AppendChild(xmlNode);
        CreateXML(filePath, xml.InnerXml);
    }
    public static List<SaveManager.MonsterSaveInfo> getMonsterData(string fileName)
    {
        string filePath = CommonMethods.GetRootPath() + "/" + fileName + ".xml";
        List<SaveManager.MonsterSaveInfo> result = new List<SaveManager.MonsterSaveInfo>();
        if (File.Exists(filePath))
        {
            XmlDocument xml = DecryptLoadXML(filePath);
            XmlNodeList nodeList = xml.SelectSingleNode("monsters").ChildNodes;
            foreach (XmlElement xe in nodeList)
            {
                // Both attributes are cut at the first '"': "abc\"def" becomes "abc", and a value
                // with no quote comes back unchanged.
                result.Add(new SaveManager.MonsterSaveInfo((MonsterType)System.Enum.Parse(typeof(MonsterType), convertMonsterType_name(xe.GetAttribute("type").ToString())),
                convertMonsterType_name(xe.GetAttribute("parentName").ToString())));

            }
        }
        return result;
    }
    public static void saveSuitData(string fileName, List<SaveManager.SuitSaveInfo> suitData)
    {
        XmlDocument xml;
        string filePath = CommonMethods.GetRootPath() + "/" + fileName + ".xml";
        xml = new XmlDocument();
        XmlElement xmlNode = xml.CreateElement("suits");
        for (int i = 0; i < suitData.Count; i++)
        {
            XmlElement xmlNode1 = xml.CreateElement("suit" + i);
            xmlNode1.SetAttribute("id", suitData[i]._id.ToString());
            xmlNode1.SetAttribute("count", suitData[i]._count.ToString());
            xmlNode.AppendChild(xmlNode1);
        }
        xml.AppendChild(xmlNode);
        CreateXML(filePath, xml.InnerXml);
    }
    public static List<SaveManager.SuitSaveInfo> getSuitData(string fileName)
    {
        string filePath = CommonMethods.GetRootPath() + "/" + fileName + ".xml";
        List<SaveManager.SuitSaveInfo> result = new List<SaveManager.SuitSaveInfo>();
        if (File.Exists(filePath))
        {
            XmlDocument xml = DecryptLoadXML(filePath);
            XmlNodeList nodeList = xml.SelectSingleNode("suits").ChildNodes;
            foreach (XmlElement xe in nodeList)
            {
                // int.Parse throws on a missing or non-numeric attribute, which aborts the whole
                // load rather than skipping one record.
                result.Add(new SaveManager.SuitSaveInfo(int.Parse(xe.GetAttribute("id").ToString()),
                int.Parse(xe.GetAttribute("count").ToString())));

            }
        }
        return result;
    }
    public static void saveGemData(string fileName, List<SaveManager.GemSaveInfo> gemData)
    {
        XmlDocument xml;
        string filePath = CommonMethods.GetRootPath() + "/" + fileName + ".xml";
        xml = new XmlDocument();
        XmlElement xmlNode = xml.CreateElement("gems");
        for (int i = 0; i < gemData.Count; i++)
        {
            XmlElement xmlNode1 = xml.CreateElement("gem" + i);
            xmlNode1.SetAttribute("type", gemData[i]._type.ToString());
            xmlNode1.SetAttribute("count", gemData[i]._count.ToString());            
            xmlNode.AppendChild(xmlNode1);
        }
        xml.AppendChild(xmlNode);
        CreateXML(filePath, xml.InnerXml);
    }
    public static List<SaveManager.GemSaveInfo> getGemData(string fileName)
    {
        string filePath = CommonMethods.GetRootPath() + "/" + fileName + ".xml";
        List<SaveManager.GemSaveInfo> result = new List<SaveManager.GemSaveInfo>();
        if (File.Exists(filePath))
        {
            XmlDocument xml = DecryptLoadXML(filePath);
            XmlNodeList nodeList = xml.SelectSingleNode("gems").ChildNodes;
            foreach (XmlElement xe in nodeList)
            {
                // Gem names go through the same cut at the first double quote before Enum.Parse.
                result.Add(new SaveManager.GemSaveInfo((GemType)System.Enum.Parse(typeof(GemType), convertMonsterType_name(xe.GetAttribute("type").ToString())),
                int.Parse(xe.GetAttribute("count").ToString())
                ));

            }
        }
        return result;
    }
    //===============工具函数
    static Vector3 stringToVector3(string position)
    {
        Vector3 FinalPosition;//声明一个需要返回的Vector3值
        // Splitting "(1.0, 2.0, 3.0)" gives "", "1.0", " 2.0", " 3.0", "", so the values sit at
        // indexes 1 to 3, read with '.' decimals on any locale.
        string[] tempstring = position.Split(new char[7] { '(', ')', ',', '"', '"', '(', ')' });//创建一个字符串数组存储分割出来的信息
        // float.Parse accepts the leading space in " 2.0". A string with fewer than three numbers
        // leaves an empty or missing part at index 3 and throws.
        FinalPosition = new Vector3(float.Parse(tempstring[1], CultureInfo.InvariantCulture), float.Parse(tempstring[2], CultureInfo.InvariantCulture), float.Parse(tempstring[3], CultureInfo.InvariantCulture));//对字符串分割出来的X,Y,Z进行处理，因为前面有一个空项，所以是从1开始
        return FinalPosition; //返回的是一个新的值
    }
    static Quaternion stringToQuaternion(string rotaton)
    {
        Quaternion FinalPosition;//声明一个需要返回的Quaternion值
        // This uses the same split with a fourth value, so "(0, 0, 0, 1)" gives x=0, y=0, z=0,
        // w=1, the order in which saveCoinData writes them.
        string[] tempstring = rotaton.Split(new char[7] { '(', ')', ',', '"', '"', '(', ')' });//创建一个字符串数组存储分割出来的旋转信息
        FinalPosition = new Quaternion(float.Parse(tempstring[1], CultureInfo.InvariantCulture), float.Parse(tempstring[2], CultureInfo.InvariantCulture), float.Parse(tempstring[3], CultureInfo.InvariantCulture), float.Parse(tempstring[4], CultureInfo.InvariantCulture));//对字符串分割出来的X,Y,Z,W进行处理，因为前面有一个空项，所以是从1开始
        return FinalPosition; //返回的是一个新的值
    }
    static string convertMonsterType_name(string type_name)
    {
        string result;
        // Split always returns at least one element, so temp[0] exists even for an empty string.
        string[] temp = type_name.Split('"');
        result = temp[0];
        return result;
    }
   
    /// <summary>
    /// Create xml file(加密写入xml)
    /// </summary>
    /// <param name="thisData">will write into the xml file</param>
    public static void CreateXML(string fileName,string thisData) 
    {
        // The whole markup is encrypted in one call, and File.CreateText replaces any existing
        // content with the Base64 result.
        string thisDataEnc = Encrypt(thisData);
        StreamWriter streamWriter = File.CreateText(fileName);
        streamWriter.Write(thisDataEnc);
        streamWriter.Close();
        //如果没有这个文件就创建一个新的
    }
    /// <summary>
    /// Load xml file（直接读xml得加密的内容）
    /// </summary>
    public static string LoadXML(string fileName)
    {
        // Unlike DecryptLoadXML, this does not check that the file exists, so File.OpenText throws
        // for a missing file; it returns the decrypted markup as a string.
        StreamReader streamReader = File.OpenText(fileName);
        string thisDataEnc = streamReader.ReadToEnd();
        streamReader.Close();
        string thisData = Decrypt(thisDataEnc);//解密得到原xml内容
        return thisData;
    }
    public static void EncryptSaveXML(string xmlpath)
    {
        // Rewrites a plain XML file in place as encrypted Base64. It expects plain text: run on an
        // encrypted file it encrypts again, and one Decrypt then returns Base64 instead of XML.
        StreamReader streamReader = File.OpenText(xmlpath);
        string thisData = streamReader.ReadToEnd();//读xml原文
        streamReader.Close();
        string thisDataEnc = Encrypt(thisData);//加密
        StreamWriter streamWriter = File.CreateText(xmlpath);
        streamWriter.Write(thisDataEnc);
        streamWriter.Close();
    }
    public static XmlDocument DecryptLoadXML(string xmlpath)
    {
        if (File.Exists(xmlpath))
        {
            StreamReader streamReader = File.OpenText(xmlpath);
            string thisDataEnc = streamReader.ReadToEnd();
            streamReader.Close();
            string thisData = Decrypt(thisDataEnc);
            XmlDocument mXmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the markup are not fetched
            // while it is parsed.
            mXmlDoc.XmlResolver = null;
            mXmlDoc.InnerXml = thisData;
            return (mXmlDoc);
        }
        // Every get method in this class checks File.Exists first, so only other callers can
        // receive this null.
        return (null);
    }
    //加密
    static string Encrypt(string toE)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes(key);
        // RijndaelManaged's default block is 128 bits, which matches AES. ECB with PKCS7 needs no
        // IV, so Decrypt only has to repeat the key, mode and padding.
        var rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        var cTransform = rDel.CreateEncryptor();
        byte[] toEncryptArray = Encoding.UTF8.GetBytes(toE);
        // PKCS7 pads to whole 16-byte blocks: 20 bytes of UTF-8 become 32 bytes, and exactly 16
        // bytes also become 32 because a full block of padding is added.
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        // Base64 keeps the ciphertext as text, so the text-based StreamWriter and StreamReader
        // calls can carry it unchanged.
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    //解密
    static string Decrypt(string toD)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes(key);
        var rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        var cTransform = rDel.CreateDecryptor();
        // FromBase64String throws on text that is not Base64, such as a file still in plain XML. A
        // wrong key usually surfaces as a padding error from TransformFinalBlock.
        byte[] toEncryptArray = Convert.FromBase64String(toD);
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        // The bytes are decoded as UTF-8, the same encoding Encrypt used on the plain text.
        return Encoding.UTF8.GetString(resultArray);
    }
}
