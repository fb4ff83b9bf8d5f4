/*
 * Persists key-value pairs under Application.persistentDataPath, with one dictionary and one
 * binary file each for int, string, float and long values. The static instance's constructor
 * creates the folder, creates any missing file empty, and loads the files that already existed.
 * Each Set stores the value as encrypted text through TeldatiaSecurity and rewrites that kind's
 * whole file. Each Get decrypts and parses the text, or returns the default. The static Log and
 * ReadLog methods append and read back records made of a class's public fields.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Reflection;
using Object = UnityEngine.Object;

public class DataManager
{
    //1個 string  key string
    private Dictionary<string, string> Dictionary_int;
    /// <summary>
    /// Values written by the Set methods are kept as encrypted hex text, both in memory and on
    /// disk, and are decrypted only on Get.
    /// </summary>
    private Dictionary<string, string> Dictionary_string;
    private Dictionary<string, string> Dictionary_float;
    private Dictionary<string, string> Dictionary_long;

    //文件名字
    private const string FILE_NAME_INT = "DataManager_I.dm";
    private const string FILE_NAME_STRING = "DataManager_S.dm";
    private const string FILE_NAME_FLOAT = "DataManager_F.dm";
    private const string FILE_NAME_LONG = "DataManager_L.dm";

    //构造函数
    private DataManager()
    {
        // The folder has to exist before CreateData, because CreateFile creates files inside it.
        Directory.CreateDirectory(GetiPhoneDocumentsPath());
        Dictionary_int = new Dictionary<string, string>();
        Dictionary_string = new Dictionary<string, string>();
        Dictionary_float = new Dictionary<string, string>();
        Dictionary_long = new Dictionary<string, string>();
        CreateData();
    }

    //单例
    static DataManager Instance = new DataManager();
    public static DataManager getInstance()
    {
        return Instance;
    }
    #region 数据文件管理

    //创建文件
    private void CreateData()
    {
        // CreateFile returns true only when it has just made an empty file, so loading is skipped
        // for new files and only existing ones are read.
        if (!CreateFile(GetiPhoneDocumentsPath() + FILE_NAME_INT))
        {
            LoadData(FILE_NAME_INT, typeof(int));
        }
        if (!CreateFile(GetiPhoneDocumentsPath() + FILE_NAME_STRING))
        {
            LoadData(FILE_NAME_STRING, typeof(string));
        }
        if (!CreateFile(GetiPhoneDocumentsPath() + FILE_NAME_FLOAT))
        {
            LoadData(FILE_NAME_FLOAT, typeof(float));
        }
        if (!CreateFile(GetiPhoneDocumentsPath() + FILE_NAME_LONG))
        {
            LoadData(FILE_NAME_LONG, typeof(long));
        }
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="filename"></param>
    private void LoadData(string filename, Type type)
    {
        FileStream fs = new FileStream(GetiPhoneDocumentsPath() + filename, FileMode.Open);
        BinaryReader reader = new BinaryReader(fs);
        //n个
        try
        {
            // The file holds pairs of length-prefixed strings, key then value, as SaveVal writes
            // them. A duplicate key makes Dictionary.Add throw, which also ends the load at that
            // point.
            while (reader.PeekChar() != -1)
            {
                string key = reader.ReadString();
                string val = LoadVal(ref reader);
                AddDictionaryVal(key, val, type);
            }
        }
        catch (Exception)
        {
            // a damaged file keeps the values read before the damage
        }
        finally
        {
            fs.Close();
            reader.Close();
        }
    }
    private string LoadVal(ref BinaryReader reader)
    {
        return reader.ReadString();
    }
    /// <summary>
    /// A type other than the four handled kinds adds nothing.
    /// </summary>
    private void AddDictionaryVal(string key, string val, Type type)
    {
        if (type.Equals(typeof(int)))
            Dictionary_int.Add(key, val);
        else if (type.Equals(typeof(string)))
            Dictionary_string.Add(key, val);
        else if (type.Equals(typeof(float)))
            Dictionary_float.Add(key, val);
        else if (type.Equals(typeof(long)))
            Dictionary_long.Add(key, val);
    }
    private void SaveData(Type type)
    {
        if (type.Equals(typeof(int)))
            SaveVal(Dictionary_int, FILE_NAME_INT);
        else if (type.Equals(typeof(string)))
            SaveVal(Dictionary_string, FILE_NAME_STRING);
        else if (type.Equals(typeof(float)))
            SaveVal(Dictionary_float, FILE_NAME_FLOAT);
        else if (type.Equals(typeof(long)))
            SaveVal(Dictionary_long, FILE_NAME_LONG);
    }

    private void SaveVal(Dictionary<string, string> dictionary, string filename)
    {
        // FileMode.Create truncates the file, so every save writes the full dictionary again.
        FileStream fs = new FileStream(GetiPhoneDocumentsPath() + filename, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fs);

        foreach (KeyValuePair<string, string> keyVal in dictionary)
        {
            writer.Write(keyVal.Key);
            WriteVal(ref writer, keyVal.Value);
        }
        fs.Close();
        writer.Close();
    }
    private void WriteVal(ref BinaryWriter writer, string val)
    {
        writer.Write(val);
    }

    public void SaveAllData()
    {
        ShowData();
        SaveData(typeof(int));
        SaveData(typeof(string));
        SaveData(typeof(float));
        SaveData(typeof(long));
    }
    #endregion

    #region 辅助函数
    public static string GetiPhoneDocumentsPath()
    {
        return Application.persistentDataPath + "/";
    }
    public static bool isExists(string ipath)
    {
        FileInfo fileInfo = new FileInfo(ipath);
        if (fileInfo == null || !fileInfo.Exists)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns true if it created an empty file, and false if the file was already there.
    /// </summary>
    public static bool CreateFile(string ipath)
    {

        if (!isExists(ipath))
        {
            StreamWriter sw = File.CreateText(ipath);
            sw.Close();
            return true;
        }
        return false;
    }
    #endregion

    #region 写入 功能 set 系

    /// <summary>
    /// 保存 int 类型
    /// </summary>
    public void SetInt(string key, int val)
    {
        // The old entry is removed first because Add throws on an existing key. For example,
        // SetInt("score", 5) stores Encrypt("5") and rewrites DataManager_I.dm.
        if (Dictionary_int.ContainsKey(key))
        {
            Dictionary_int.Remove(key);
        }
        Dictionary_int.Add(key, TeldatiaSecurity.Instance.Encrypt(val.ToString()));
        SaveData(typeof(int));
    }

    /// <summary>
    /// 读取int类型
    /// </summary>
    /// <returns></returns>
    public int GetInt(string key, int defaultval = 0)
    {
        if (Dictionary_int.ContainsKey(key))
        {
            // If decryption fails, Decrypt returns "N/A", and int.Parse then throws a
            // FormatException.
            return int.Parse(TeldatiaSecurity.Instance.Decrypt(Dictionary_int[key]));
        }
        return defaultval;
    }

    /// <summary>
    /// 保存 float 类型
    /// </summary>
    public void SetFloat(string key, float val)
    {
        if (Dictionary_float.ContainsKey(key))
        {
            Dictionary_float.Remove(key);
        }
        Dictionary_float.Add(key, TeldatiaSecurity.Instance.Encrypt(val.ToString()));
        SaveData(typeof(float));
    }

    /// <summary>
    /// 读取 float 类型
    /// </summary>
    /// <returns></returns>
    public float GetFloat(string key, float defaultval = 0)
    {
        if (Dictionary_float.ContainsKey(key))
        {
            return float.Parse(TeldatiaSecurity.Instance.Decrypt(Dictionary_float[key]));
        }
        return defaultval;
    }


    /// <summary>
    /// 保存 string 类型      
    /// </summary>
    public void SetString(string key, string val)
    {
        if (Dictionary_string.ContainsKey(key))
        {
            Dictionary_string.Remove(key);
        }
        Dictionary_string.Add(key, TeldatiaSecurity.Instance.Encrypt(val));
        SaveData(typeof(string));
    }
    /// <summary>
    /// 读取 string 类型
    /// </summary>
    /// <returns></returns>
    public string GetString(string key, string defaultval = null)
    {
        // The default for a missing key is null unless the caller passes one.
        if (Dictionary_string.ContainsKey(key))
        {
            return TeldatiaSecurity.Instance.Decrypt(Dictionary_string[key]);
        }
        return defaultval;
    }

    /// <summary>
    /// 保存 long类型
    /// </summary>
    public void SetLong(string key, long val)
    {
        if (Dictionary_long.ContainsKey(key))
        {
            Dictionary_long.Remove(key);
        }
        Dictionary_long.Add(key, TeldatiaSecurity.Instance.Encrypt(val.ToString()));
        SaveData(typeof(long));
    }
    /// <summary>
    /// 读取long类型
    /// </summary>
    /// <returns></returns>
    public long GetLong(string key, long defaultval = 0)
    {
        if (Dictionary_long.ContainsKey(key))
        {
            return long.Parse(TeldatiaSecurity.Instance.Decrypt(Dictionary_long[key]));
        }
        return defaultval;
    }


    public void ShowData()
    {
    }
    #endregion
    #region 系统覆盖 Log文件管理

    //Log文件
    //enable就不會覆蓋
    public static void DestyorLogFile(string iFileName)
    {
        // Deleting the file lets the next Log call start a new file rather than append.
        string _Path = GetiPhoneDocumentsPath() + iFileName;

        if (isExists(_Path))
        {
            File.Delete(_Path);
        }
    }

    public static void Log(System.Object iLog, string iFileName)
    {
        string _Path = GetiPhoneDocumentsPath() + iFileName;

        CreateFile(_Path);

        Debug.Log(_Path);

        FileStream fs = new FileStream(_Path, FileMode.Append);

        BinaryWriter writer = new BinaryWriter(fs);

        // A record is the object's public fields in GetFields order, written back to back with no
        // count or separator. ReadLog must use a type with the same field layout to split the
        // records correctly.
        Type type = iLog.GetType();

        foreach (FieldInfo _Info in type.GetFields())
        {
            WriteValue(writer, _Info.GetValue(iLog) ?? string.Empty); // a null string is logged empty
        }

        fs.Close();
        writer.Close();
    }

    public static T[] ReadLog<T>(string iFileName) where T : new()
    {
        string _Path = GetiPhoneDocumentsPath() + iFileName;
        CreateFile(_Path);

        FileStream fs = new FileStream(_Path, FileMode.Open);
        BinaryReader reader = new BinaryReader(fs);
        List<T> return_data = new List<T>();

        Type _ClassType = typeof(T);

        // Each pass builds one T by reading its fields in order, and reading stops when PeekChar
        // reports the end of the stream.
        while (reader.PeekChar() != -1)
        {
            T TTemp = new T();
            foreach (FieldInfo _field in _ClassType.GetFields())
            {
                _field.SetValue(TTemp, ReadValue(reader, _field.FieldType));
            }
            return_data.Add(TTemp);
        }
        fs.Close();
        reader.Close();

        return return_data.ToArray();

    }

    //利用反射的形式

    private static object ReadValue(BinaryReader iReader, Type iType)
    {
        // The full type name picks the matching reader. Types other than int, string, long and
        // float log an error and yield null.
        switch (iType.ToString())
        {
            case "System.Int32":
                return iReader.ReadInt32();
            case "System.String":
                return iReader.ReadString();
            case "System.Int64":
                return iReader.ReadInt64();
            case "System.Single":
                return iReader.ReadSingle();
            default:
                Debug.LogError("Error type:" + iType.ToString());
                break;
        }
        return null;
    }

    private static void WriteValue(BinaryWriter iWriter, System.Object iValue)
    {
        Type _type = iValue.GetType();

        // The runtime type picks the writer. Any other type logs an error and writes nothing,
        // which shifts every later field on read.
        switch (_type.ToString())
        {
            case "System.Int32":
                iWriter.Write((int)iValue);
                break;
            case "System.String":
                iWriter.Write((string)iValue);
                break;
            case "System.Int64":
                iWriter.Write((long)iValue);
                break;
            case "System.Single":
                iWriter.Write((float)iValue);
                break;
            default:
                Debug.LogError("Error type:" + _type.ToString());
                break;
        }
    }
    #endregion
}
