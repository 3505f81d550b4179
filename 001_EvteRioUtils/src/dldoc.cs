/*
 * Builds a multi-column table as indented tag text from an editing control's captions and cell
 * grid, and reports when that table's validity may have changed. SetMember has to run before
 * Control is read, because Control reads the stored member's type. SetMember creates the control
 * lazily through ControlInternal, which also hooks the control's Changed event so that edits raise
 * IsValidChanged. ToString returns an empty string until that control exists. Handlers for
 * IsValidChanged live in one delegate field that is updated with a compare-and-swap loop.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace EvteRio.Utils
{
    /// <summary>
    /// Multi-column table tag
    /// </summary>
    internal class TagMultiColTable:
        ITag
    {
        /// <summary>
        /// Nesting grows by two spaces per level: table at column 0, header and row at 2, cell at
        /// 4, and cell text at 6 through cStringValueIndent, with every tag line ending in CRLF.
        /// </summary>
        private static string cStringTagStartTable = "<table>\r\n";
        private static string cStringTagStartHeader = "  <header>\r\n";
        private static string cStringTagEndHeader = "  </header>\r\n";
        private static string cStringTagStartRow = "  <row>\r\n";
        private static string cStringTagEndRow = "  </row>\r\n";
        private static string cStringTagStartCell = "    <cell>\r\n";
        private static string cStringTagEndCell = "    </cell>\r\n";
        private static string cStringValueIndent = "      ";
        private static string cStringTagEndTable = "</table>\r\n";

        private ControlTagMultiColTable  fControl;
        private IProjectNode             fMember;
        private string                   cName = "Multi-column Table";

        /// <summary>
        /// Create instance
        /// </summary>
        public TagMultiColTable()
        {
        }

        /// <summary>
        /// Convert to tag string
        /// </summary>
        /// <returns></returns>
        string ITag.ToString()
        {
            // The control exists only after SetMember has run, so before that there is no table to
            // emit.
            if ( fControl == null )
                return String.Empty;

            string[]   captions = fControl.Captions;
            string[,]  cells = fControl.Cells; 
            StringBuilder text = new StringBuilder();

            text.Append ( cStringTagStartTable );
            text.Append ( cStringTagStartHeader );

            foreach ( String caption in captions )
            {
                text.Append ( cStringTagStartCell );
                text.Append ( cStringValueIndent );
                // Trim removes outer whitespace and line breaks, then each inner CRLF gets the
                // six-space indent so multi-line values stay aligned; for example "a\r\nb "
                // becomes "      a\r\n      b". A lone LF is not reindented.
                text.Append ( caption.Trim().Replace ( "\r\n", "\r\n" + cStringValueIndent ) );
                text.Append ( "\r\n" );
                text.Append ( cStringTagEndCell );
            }
            
            text.Append ( cStringTagEndHeader );

            // Rows are dimension 0 and columns dimension 1 of the grid, counted separately from
            // the number of captions.
            for ( int  rowIndex = 0; rowIndex < cells.GetLength (0); rowIndex++ )
            {
                text.Append ( cStringTagStartRow );
                for ( int colIndex = 0; colIndex < cells.GetLength (1); colIndex++ )
                {
                    text.Append ( cStringTagStartCell );
                    text.Append ( cStringValueIndent );
                    text.Append ( cells[rowIndex, colIndex].Trim().Replace ( "\r\n", "\r\n" + cStringValueIndent ) );
                    text.Append ( "\r\n" );
                    text.Append ( cStringTagEndCell );
                }
                text.Append ( cStringTagEndRow );
            }

            text.Append ( cStringTagEndTable );
            // Adds a blank line after the closing table tag.
            text.Append ( "\r\n" );

            return text.ToString();
        }

        /// <summary>
        /// Set selected member
        /// </summary>
        /// <param name="member"></param>
        public void SetMember(IProjectNode member)
        {
            // Clearing on every selection empties the table whenever the member changes; on the
            // first call this also creates the control.
            ControlInternal.Clear();

            // Only conceptual topics get an editable control; for other node types the control
            // still exists but is disabled.
            if ( member.Type == ProjectNodeTypes.ConceptualTopic )
            {
                ControlInternal.Enabled = true;
            }
            else
            {
                ControlInternal.Enabled = false;
            }

            fMember = member;
        }

        private void fControl_Changed(object sender, EventArgs e)
        {
            // Every control change is forwarded as a validity change, whether or not IsValid
            // actually flipped.
            OnIsValidChanged();
        }

        private DelegateIsValidChanged fIsValidChanged;

        private void OnIsValidChanged()
        {
            // With no subscribers the field is null, so nothing is raised.
            if (fIsValidChanged != null) fIsValidChanged();
        }


        /// <summary>
        /// Is tag valid?
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Only the caption count decides validity; a header with no body rows still counts
                // as valid. Before the control exists there is no table, so the tag is not valid.
                return ( fControl != null && fControl.Captions.Length > 0 );
            }
        }

        /// <summary>
        /// Name of tag
        /// </summary>
        public string Name
        {
            get
            {
                return cName;
            }
        }

       
        /// <summary>
        /// Contol of tag
        /// </summary>
        private ControlTagMultiColTable ControlInternal
        {
            get
            {
                // Creation and the Changed subscription happen together and only once, so the
                // handler is never attached twice.
                if ( fControl == null )
                {
                    fControl = new ControlTagMultiColTable ();
                    fControl.Changed += new EventHandler ( fControl_Changed );
                }

                return fControl;
            }
        }

        /// <summary>
        /// Contol of tag
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get
            {
                // Other node types get a placeholder control that carries a message instead of the
                // table editor.
                if ( fMember.Type != ProjectNodeTypes.ConceptualTopic )
                    return TagManager.GetNotSupportControl ( "This tag is valid for conceptual topics only." );

                return ControlInternal;
            }
        }

        /// <summary>
        /// Value has been entered
        /// </summary>
        event System.Windows.Forms.MethodInvoker ITag.ValueEntered 
        {
            // Both accessors are empty, so subscribers are dropped and ValueEntered never fires
            // for this tag.
            add 
            {
            }
          
            remove
            {
            }
        }

        public event DelegateIsValidChanged IsValidChanged
        {
           add
           {
               DelegateIsValidChanged wasHandler, currentHandler;
               // Combine builds a new delegate from a snapshot, and CompareExchange stores it only
               // if the field still holds that snapshot; otherwise the loop retries with the
               // current value, so concurrent adds and removes do not lose handlers.
               do
               {
                   wasHandler = fIsValidChanged;
                   DelegateIsValidChanged newHandler = (DelegateIsValidChanged)Delegate.Combine(wasHandler, value);
                   currentHandler = System.Threading.Interlocked.CompareExchange(ref fIsValidChanged, newHandler, wasHandler);
               }
               while (currentHandler != wasHandler);
           }
           remove
           {
               DelegateIsValidChanged wasHandler, currentHandler;
               do
               {
                   wasHandler = fIsValidChanged;
                   // Remove takes out the last matching occurrence of value; if value is absent,
                   // the field is written back unchanged.
                   DelegateIsValidChanged newHandler = (DelegateIsValidChanged)Delegate.Remove(wasHandler, value);
                   currentHandler = System.Threading.Interlocked.CompareExchange(ref fIsValidChanged, newHandler, wasHandler);
               }
               while (currentHandler != wasHandler);
           }

        }


    }

    /// <summary>
    /// Task stop exception
    /// </summary>
    internal class TaskStoppedException:
        Exception
    {
        /// <summary>
        /// Create instance
        /// </summary>
        public TaskStoppedException ()
        {
        }
    }
}
