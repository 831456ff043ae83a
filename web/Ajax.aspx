<%@ Page Language="C#" AutoEventWireup="true" ContentType="text/html; charset=gb2312" Inherits="Privetra.Ajax" %>
