using System;
using System.Collections;
using System.Data.SqlClient;
using Framework.DataAccess;
using Framework.FieldTypes;

namespace FrameworkExample
{
	/// <summary>
	/// Reads and saves Person rows of the table Person.
	/// </summary>
	public class PersonComponent : DataAccessComponent
	{
		/// <summary>
		/// userId and codeId are saved with the rows of Log and Code based tables. The handler of
		/// BaseClassSaved makes DataAccessComponent copy output parameters (new identity keys)
		/// back into the saved row.
		/// </summary>
		public PersonComponent(int userId, int codeId) : base(userId, codeId)
		{
			ReadOutputParams = true;
			BaseClassSaved += new BaseClassSaved(Saved);
		}

		private void Saved(object sender, BaseClassSavedEventArgs e)
		{
		}

		public Person Read(int key)
		{
			Person row = new Person();
			row.AddToTarget();
			row.Id.Equal(key);
			return (Person)Read(row);
		}

		public ArrayList ReadAll()
		{
			Person row = new Person();
			row.AddToTarget();
			return ReadAll(row);
		}

		public void Insert(Person row)
		{
			ExecuteOperation(row, OperationTypes.Insert);
		}

		public void Update(Person row)
		{
			ExecuteOperation(row, OperationTypes.Update);
		}

		public void Delete(Person row)
		{
			ExecuteOperation(row, OperationTypes.Delete);
		}
	}
}

