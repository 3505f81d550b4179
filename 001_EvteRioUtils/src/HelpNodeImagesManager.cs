/*
 * Supplies one shared list of node icons and maps project node kinds to positions in it. The list
 * and every index field are filled in one step, the first time the property or the kind lookup
 * runs, so the indices only mean something after that. Several node kinds share one icon, and any
 * kind not matched gets the namespace icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvteRio.Utils
{
  /// <summary>
  /// Works with images for nodes.
  /// </summary>
  internal class HelpNodeImagesManager
  {

    #region Fields

    /// <summary>
    /// Null until the icons are first loaded; once built it is never reset or rebuilt.
    /// </summary>
    private static ImageList fImageList;
    /// <summary>
    /// Each index field holds the position Images.Add returned for its icon, and stays zero until
    /// AdjustImageList runs.
    /// </summary>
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

    #endregion

    #region Create image list

    /// <summary>
    /// Creates image list, if it is not already created.
    /// </summary>
    private static void AdjustImageList()
    {
      // The null check makes loading happen once; later calls reuse the same list and indices.
      if (fImageList == null)
      {
        fImageList = new ImageList();
        // Icons are read from resources embedded alongside this type, with white as the
        // transparent colour; Add returns the new position, so namespace gets 0, the error icon 1,
        // topic 2, and so on in the order of these lines.
        fImageIndexNamespace = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Special.namespace.gif"), Color.White);
        fImageIndexError = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Special.obsolete.gif"), Color.White);
        fImageIndexTopic = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Special.topic.gif"), Color.White);
        fImageIndexObject = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Members.class_public.gif"), Color.White);
        fImageIndexDelegate = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Members.delegate_public.gif"), Color.White);
        fImageIndexEnum = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Members.enum_public.gif"), Color.White);
        fImageIndexEvent = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Members.event_public.gif"), Color.White);
        fImageIndexField = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Members.field_public.gif"), Color.White);
        fImageIndexInterface = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Members.interface_public.gif"), Color.White);
        fImageIndexMethod = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Members.method_public.gif"), Color.White);
        fImageIndexProp = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Members.property_public.gif"), Color.White);
        fImageIndexValue = fImageList.Images.Add(new Bitmap(typeof(HelpNodeImagesManager), "Images.NodeIcons.Members.struct_public.gif"), Color.White);
      }
    }

    #endregion

    #region Get image index

    /// <summary>
    /// Gets image index by node type.
    /// </summary>
    public static int GetProjectNodeTypeImageIndex(ProjectNodeTypes type)
    {
      AdjustImageList();

      // Field, EnumField, Param and TypeParam all share the field icon.
      switch (type)
      {
        case ProjectNodeTypes.ObjectType:
          return fImageIndexObject;
        case ProjectNodeTypes.ValueType:
          return fImageIndexValue;
        case ProjectNodeTypes.Interface:
          return fImageIndexInterface;
        case ProjectNodeTypes.Enum:
          return fImageIndexEnum;
        case ProjectNodeTypes.Delegate:
          return fImageIndexDelegate;
        case ProjectNodeTypes.Field:
          return fImageIndexField;
        case ProjectNodeTypes.EnumField:
          return fImageIndexField;
        case ProjectNodeTypes.Method:
          return fImageIndexMethod;
        case ProjectNodeTypes.Property:
          return fImageIndexProp;
        case ProjectNodeTypes.Event:
          return fImageIndexEvent;
        case ProjectNodeTypes.Param:
          return fImageIndexField;
        case ProjectNodeTypes.TypeParam:
          return fImageIndexField;
        case ProjectNodeTypes.ConceptualTopic:
          return fImageIndexTopic;
        // Any kind not listed above gets the namespace icon.
        default:
          return fImageIndexNamespace;
      };
    }

    /// <summary>
    /// Returns the stored index without calling AdjustImageList, so it holds the error icon's
    /// position, 1, only once another member has built the list.
    /// </summary>
    public static int GetImageIndexError()
    {
      return fImageIndexError;
    }

    #endregion

    #region Properties

    public static ImageList ImageList
    {
      get
      {
        // Loading here means the returned list is never null and already holds every icon the
        // index lookups refer to.
        AdjustImageList();
        return fImageList;
      }
    }

    #endregion

  }
}
