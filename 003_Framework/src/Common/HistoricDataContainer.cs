/*
 * Adds a start date and an end date to the data that CodeDataContainer holds. Each date is a
 * public field with a TargetName attribute, wrapped by a property that creates an empty
 * FieldTypeDateTime on first read, so the property never returns null.
 */
using System;
using System.Data.OleDb;
using System.Xml;
using Framework.FieldTypes; 

namespace Framework.Common
{
	[Serializable()]
	public class HistoricDataContainer :CodeDataContainer 
		{
		#region fields

		[TargetName("dtIni",true,"DataIni")]
		public FieldTypeDateTime xDataIni; 
		[TargetName("dtFin",true,"DataFin")]
		public FieldTypeDateTime xDataFin; 
		#endregion 

		#region constructors and initialization
		public HistoricDataContainer() : base()
			{
			}
		#endregion

		#region properties
		/// <summary>
		/// XmlIgnore stops XmlSerializer from writing each date twice, once through this property
		/// and once through its public field.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public FieldTypeDateTime DataIni
		{
			get
			{
				if( xDataIni == null )
					xDataIni = new FieldTypeDateTime();
				return xDataIni ;
			}
			set
			{
				xDataIni = value; 
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public FieldTypeDateTime DataFin
		{
			get
			{
				if( xDataFin == null )
					xDataFin = new FieldTypeDateTime();
				return xDataFin ;
			}
			set
			{
				xDataFin = value; 
			}
		}


		#endregion 

		}
}
