/*
 * Plain data holder for one custom-field property, whose constructor sets the ids to -1, the name
 * to empty, the type to String and the value to a new non-null object.
 */
using System;


namespace DACBuilder.CustomFields
{
   public class CustomFieldsProperty
   {
     public int PropertyID;
      public string PropertyName;
      public CustomFieldsType PropertyTypeID; 
      public int ParentID;
      public object PropertyValue;

      public CustomFieldsProperty()
      {
         PropertyID = -1;
         PropertyName = string.Empty;
         PropertyTypeID = CustomFieldsType.String;
         ParentID = -1;
         PropertyValue = new object();
      }
   }
}
