using System;

namespace QuataTia.AVT {
/// ***********************************************************************
/// <summary>
/// Class holding meatadata information in a pair of key and value. 
/// </summary>
/// ***********************************************************************
public class MetadataItem
  {
    /// <summary>  
    /// Constructor.
    /// </summary>
    /// <param name="strKey">
    /// Metadata key.
    /// </param>
    /// <param name="strValue">
    /// Metadata value.
    /// </param>
    public MetadataItem(string strKey, string strValue)
    {

      m_strKey = strKey;
      m_strValue = strValue;
    }

    /// <summary>  
    /// Default contructor.
    /// </summary>
    public MetadataItem()
    {

    }
    /// <summary>  
    /// Access to the key.
    /// </summary>
    public string Key
    {
      get
      {
        return m_strKey;
      }
      set
      {
        m_strKey = value;
      }
    }

    /// <summary>  
    /// Access the value componenet.
    /// </summary>
    public string Value
    {
    get
    {
      return m_strValue;
    }
    set
    {
      m_strValue = value;
    }
    }

    /// <summary>  
    /// Access to the value component as a double type.
    /// </summary>
    public ValueType ValueAsDouble
    {
      get
      {
        return Convert.ToDouble(m_strValue);
      }
      set
      {
        m_strValue = Convert.ToString(value);
      }
    }

    /// <summary>  
    /// Access to the value component as an integer type.
    /// </summary>
    public ValueType ValueAsInteger
    {
      get
      {
        return Convert.ToInt32(m_strValue);
      }
      set
      {
        m_strValue = Convert.ToString(value);
      }
    }

    /// <summary>  
    /// Private member holding the key.
    /// </summary>
    private string m_strKey;

    /// <summary>  
    /// Private member holding the value
    /// </summary>
    private string m_strValue;
}
}
