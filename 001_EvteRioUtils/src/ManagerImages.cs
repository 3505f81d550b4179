/*
 * Builds one shared ImageList of member-kind icons on first use and maps the program's MemberTypes
 * values to positions in it. The list and the recorded positions are static, so every caller
 * shares the same list. AdjustImageList fills it only while it is still null, and both
 * GetMemberTypeImageIndex and the ImageList property call it before use. Views bound to ImageList
 * can therefore use the returned indices directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EvteRio.Utils
{

	internal class ManagerImages
	{

		/// <summary>
		/// Null until the first AdjustImageList call; each index field below holds the position
		/// Images.Add returned for its bitmap.
		/// </summary>
		private static ImageList fImageList;
		private static int fImageIndexObject;
		private static int fImageIndexValue;
		private static int fImageIndexInterface;
		private static int fImageIndexEnum;
		private static int fImageIndexDelegate;
		private static int fImageIndexField;
		private static int fImageIndexMethod;
		private static int fImageIndexProp;
		private static int fImageIndexEvent;
		private static int fImageIndexError;
		private static int fImageIndexNamespace;
		private static int fImageIndexTopic;

		private static void AdjustImageList()
		{
			if (fImageList == null)
			{
				fImageList = new ImageList();
				// Bitmaps come from resources embedded beside ManagerImages' namespace, with white
				// treated as the transparent color. Add order sets the indices, so namespace gets
				// 0 and topic gets 11.
				fImageIndexNamespace = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.namespace.gif"), Color.White);
				fImageIndexObject = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.class_public.gif"), Color.White);
				fImageIndexValue = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.struct_public.gif"), Color.White);
				fImageIndexInterface = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.interface_public.gif"), Color.White);
				fImageIndexEnum = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.enum_public.gif"), Color.White);
				fImageIndexDelegate = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.delegate_public.gif"), Color.White);
				fImageIndexField = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.field_public.gif"), Color.White);
				fImageIndexMethod = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.method_public.gif"), Color.White);
				fImageIndexProp = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.property_public.gif"), Color.White);
				fImageIndexEvent = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.event_public.gif"), Color.White);
				fImageIndexError = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.obsolete.gif"), Color.White);
				fImageIndexTopic = fImageList.Images.Add(new Bitmap(typeof(ManagerImages), "Images.topic.gif"), Color.White);
			}
		}

		public static int GetMemberTypeImageIndex(MemberTypes type)
		{
			AdjustImageList();
			switch (type)
			{
				case MemberTypes.ObjectType:
					return fImageIndexObject;
				case MemberTypes.ValueType:
					return fImageIndexValue;
				case MemberTypes.Interface:
					return fImageIndexInterface;
				case MemberTypes.Enum:
					return fImageIndexEnum;
				case MemberTypes.Delegate:
					return fImageIndexDelegate;
				// Field, EnumField and Param all share the field icon.
				case MemberTypes.Field:
				case MemberTypes.EnumField:
					return fImageIndexField;
				case MemberTypes.Method:
					return fImageIndexMethod;
				case MemberTypes.Prop:
					return fImageIndexProp;
				case MemberTypes.Event:
					return fImageIndexEvent;
				case MemberTypes.Param:
					return fImageIndexField;
				case MemberTypes.Topic:
					return fImageIndexTopic;
				// Any value without its own case, namespaces included, falls back to the namespace
				// icon.
				default:
					return fImageIndexNamespace;
			}
		}

		public static int GetImageIndexError()
		{
			return fImageIndexError;
		}

		/// <summary>
		/// The getter builds the list on first access.
		/// </summary>
		public static ImageList ImageList
		{
			get
			{
				AdjustImageList();
				return fImageList;
			}
		}
	}
}
