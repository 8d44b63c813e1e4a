<?xml version="1.0"?>
<!-- Stands in for the Windows Phone 8 build of a view: writes the partial class that x:Class names,
     a field for each x:Name, and InitializeComponent, which loads the view and finds each field. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text" />
  <xsl:param name="assembly" />
  <xsl:param name="name" />
  <xsl:template match="/*">
namespace <xsl:value-of select="substring(@x:Class, 1, string-length(@x:Class) - string-length($name) - 1)" />
{
    public partial class <xsl:value-of select="$name" />
    {<xsl:for-each select="//*[@x:Name]">
        internal System.Windows.Controls.<xsl:value-of select="concat(local-name(), ' ', @x:Name)" />;</xsl:for-each>

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/<xsl:value-of select="$assembly" />;component/<xsl:value-of select="$name" />.xaml", System.UriKind.Relative));<xsl:for-each select="//*[@x:Name]">
            this.<xsl:value-of select="@x:Name" /> = (System.Windows.Controls.<xsl:value-of select="local-name()" />)this.FindName("<xsl:value-of select="@x:Name" />");</xsl:for-each>
        }
    }
}
</xsl:template>
</xsl:stylesheet>
