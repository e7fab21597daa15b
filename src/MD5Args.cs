/*
 * Event-argument types that carry the data to be hashed with MD5 and, once hashing ends, the
 * resulting fingerprint string. Every constructor copies the input element by element, so later
 * changes to the caller's array do not reach NewData.
 */
using System;

public class MD5ChangingEventArgs : EventArgs
{
    public readonly byte[] NewData;//在开始需要Hash的数据.
    public MD5ChangingEventArgs(byte[] data)
    {
        byte[] temp = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            temp[i] = data[i];
        }
        NewData = temp;
    }
    public MD5ChangingEventArgs(string data)
    {
        byte[] temp = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            // Each char is cast to a single byte, keeping only its low 8 bits, so U+0100 becomes 0
            // and the array length equals the string length.
            temp[i] = (byte)data[i];
        }
        NewData = temp;
    }

}
public class MD5ChangedEventArgs : EventArgs
{
    public readonly byte[] NewData;//MD5算法需要作Hash的数据
    public readonly string FingerPrint;//最后得到的Hash值(可以在任何需要的位置打印出来)
    public MD5ChangedEventArgs(byte[] data, string HashedValue)
    {
        byte[] temp = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            temp[i] = data[i];
        }
        NewData = temp;
        FingerPrint = HashedValue;
    }
    public MD5ChangedEventArgs(string data, string HashedValue)
    {
        byte[] temp = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            temp[i] = (byte)data[i];
        }
        NewData = temp;
        FingerPrint = HashedValue;
    }
}
