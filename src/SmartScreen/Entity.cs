/*
 * Describes one scene entity with type, name, transform vectors, file references and a fixed set
 * of ten name/value attributes. The constructor gives every new entity default values.
 */
using System;
using System.Drawing;

namespace SmartScreen
{
	
	internal class Entity
	{
		public enum	eEntityType 
		{
			/// <summary>
			/// Type codes are spaced by 10 rather than running 0, 1, 2.
			/// </summary>
			Marker = 10,
			Sprite = 20,
			Text = 30,
			Image = 40,
			Object = 50,
			Font = 60,
			Sound = 70,
			Music = 80
		}
		public struct structVector3
		{
			public float x;
			public float y;
			public float z;
		}
		public struct structVector2
		{
			public float x;
			public float y;
		}
		public struct structEntityAttribute
		{
			public String Name;
			public String Value;
		}
		public Entity.eEntityType	EntityType;
		public string				Name;
		public string				AGKid;
		public Entity.structVector3	Size;
		public Entity.structVector3	Position;
		public Entity.structVector3	Scale;
		public Entity.structVector3	Rotation;
		public string				FileName;
		public string				ImageName;
		public Entity.structEntityAttribute[] EntityAttribute;
		
		public Entity()
		{
			Entity.structVector3	Default;
			
			// Because structVector3 is a struct, each field assigned from Default gets its own
			// copy, so later changes to one do not affect the others.
			Default.x = 1.0F;
			Default.y = 1.0F;
			Default.z = 1.0F;

			// Ten empty attribute slots whose Name and Value start as null.
			EntityAttribute = new structEntityAttribute[10];
			
			Size = Default;
			Position = Default;
			Scale = Default;
			Rotation.x = 0.0F;
			Rotation.y = 0.0F;
			Rotation.z = 0.0F;
			Name = "New Entity";
		}
	}
}
