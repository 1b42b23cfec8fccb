namespace ElveRo.PG5.Printing {
	using System.Drawing;
	using System;

	/// <summary>
	/// Text primitive that can split across several element bounds; OnBeginDraw must run before the
	/// first CalculateHeight to reset the remaining text.
	/// </summary>
	public class PrintPrimitiveText: IPrintPrimitive {
		#region Data
		private string sText;
		private Font printFont;
		private StringFormat stringFormat;
		private string sOverflowText;
		private string sPrintText;
		#endregion

        public PrintPrimitiveText(string sText, Font printFont) {
			this.sText = sText;
			this.printFont = printFont;
			this.stringFormat = new StringFormat();
			this.SetStringFormat();
		}

		/// <summary>
		/// Measures the remaining text in the given bounds, picks what Draw will print and reports
		/// FullFit, PartialFit or NotFit. When no text remains it returns one line height as empty
		/// space.
		/// </summary>
		public float CalculateHeight(PrintEngine engine, Graphics graphics, RectangleF elementBounds, out DrawWithinBounds elementWithinBounds) {
			int iLinesFilled = 0;
			int iCharactersFitted = 0;
			SizeF textSize;
			float fReturnedHeight = 0;
			
			elementWithinBounds = DrawWithinBounds.FullFit;
			if (!String.IsNullOrEmpty(this.sOverflowText)) {
				textSize = graphics.MeasureString(
					this.sOverflowText, this.printFont, elementBounds.Size, this.stringFormat, out iCharactersFitted, out iLinesFilled);

				if (iCharactersFitted == this.sOverflowText.Length) {
					// Strictly less than the bounds height, so text filling the height exactly is
					// not treated as fitting.
					if (textSize.Height < elementBounds.Size.Height) {
						this.sPrintText = this.sOverflowText;					
						fReturnedHeight = textSize.Height;
			        	return fReturnedHeight;
                        // string to print is completely drawn
				    }
                }

				// Requires at least one full line; with none the text is reported as NotFit and is
				// left unchanged for the next bounds.
				if (iCharactersFitted < this.sOverflowText.Length && iLinesFilled > 0) {
					// Mono measures text that overflows as high as the bounds, so equal heights
					// are a partial fit too.
					if (textSize.Height <= elementBounds.Size.Height) {
						elementWithinBounds = DrawWithinBounds.PartialFit;
						// With 10 fitted characters, 0 to 9 are printed and the rest starts at 10.
						this.sPrintText = this.sOverflowText.Substring(0, iCharactersFitted);
						this.sOverflowText = this.sOverflowText.Substring(iCharactersFitted);
						fReturnedHeight = textSize.Height;
						return fReturnedHeight;
                        // string to print is partially drawn; the rest remains for next element bounds
					}
                }

				elementWithinBounds = DrawWithinBounds.NotFit;
			}
			else
				fReturnedHeight = this.printFont.GetHeight(graphics); // empty space

			return fReturnedHeight;
		}

		/// <summary>
		/// Restarts layout from the full text, so a new print or preview pass begins at the start.
		/// </summary>
		public void OnBeginDraw() { this.sOverflowText = this.sText; }

		public void Draw(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds) {
			graphics.DrawString(this.sPrintText, this.printFont, engine.PrintBrush, elementBounds, this.stringFormat);
		}

		#region Utility
		/// <summary>Set component string format</summary>
        private void SetStringFormat() {
			this.stringFormat.Alignment = StringAlignment.Near;
			// LineLimit lays out only whole lines, which keeps the fitted character count matched
			// to the lines drawn.
			this.stringFormat.FormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			this.stringFormat.Trimming = StringTrimming.Word;
		}
		#endregion
	}
}
