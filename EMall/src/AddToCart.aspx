<%@ Page Language="C#" AutoEventWireup="false" Inherits="EMall.AddToCart" %>
